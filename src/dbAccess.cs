using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.Data.Sqlite;

/// <summary>
/// Access to the game's SQLite database (Goldrush.sqdb), a component of the object "Database".
/// OpenDB opens the writable copy that Initializer keeps in Application.persistentDataPath; every
/// other call works on the open connection until CloseDB. Values always go into the SQL as
/// parameters; table and column names come from the callers' constants and are quoted.
/// </summary>
public class dbAccess : MonoBehaviour
{
    private SqliteConnection m_kConnection = null;

    /// <summary>
    /// Opens the database file of that name in Application.persistentDataPath (an open one is
    /// closed first).
    /// </summary>
    public void OpenDB(string sFileName)
    {
        CloseDB();

        SqliteConnectionStringBuilder kBuilder = new SqliteConnectionStringBuilder();
        kBuilder.DataSource = System.IO.Path.Combine(Application.persistentDataPath, sFileName);
        kBuilder.Mode = SqliteOpenMode.ReadWrite;
        // Without pooling the file is released at CloseDB.
        kBuilder.Pooling = false;

        m_kConnection = new SqliteConnection(kBuilder.ToString());
        m_kConnection.Open();
    }

    public void CloseDB()
    {
        if (m_kConnection != null)
        {
            m_kConnection.Dispose();
            m_kConnection = null;
        }
    }

    /// <summary>
    /// The first row of the table for which every asColumns[i] asOperators[i] asValues[i] holds,
    /// as the texts of all its columns in table order; an empty list when no row matches.
    /// </summary>
    public List<string> SelectWhereAnd(string sTable, string[] asColumns, string[] asOperators, string[] asValues)
    {
        List<string> asResult = new List<string>();

        using (SqliteCommand kCommand = command())
        {
            string sSql = "SELECT * FROM " + quote(sTable);

            for (int i = 0; i < asColumns.Length; i++)
            {
                sSql += (i == 0 ? " WHERE " : " AND ") + quote(asColumns[i]) + " " + asOperators[i] + " @p" + i;
                kCommand.Parameters.AddWithValue("@p" + i, asValues[i]);
            }

            kCommand.CommandText = sSql + " LIMIT 1";

            using (SqliteDataReader kReader = kCommand.ExecuteReader())
            {
                if (kReader.Read())
                {
                    for (int i = 0; i < kReader.FieldCount; i++)
                    {
                        asResult.Add(Convert.ToString(kReader.GetValue(i), CultureInfo.InvariantCulture));
                    }
                }
            }
        }

        return asResult;
    }

    /// <summary>
    /// All rows of the table, each an ArrayList of its column values: numbers as float, texts as
    /// string, NULL as DBNull. Numbers are floats because the caller turns a row into a float[]
    /// with ArrayList.ToArray(typeof(float)), which takes only elements of exactly that type (the
    /// ids and 0..255 channels of the Color table are exact in a float).
    /// </summary>
    public ArrayList ReadFullTable(string sTable)
    {
        ArrayList akRows = new ArrayList();

        using (SqliteCommand kCommand = command())
        {
            kCommand.CommandText = "SELECT * FROM " + quote(sTable);

            using (SqliteDataReader kReader = kCommand.ExecuteReader())
            {
                while (kReader.Read())
                {
                    ArrayList akColumns = new ArrayList();
                    for (int i = 0; i < kReader.FieldCount; i++)
                    {
                        akColumns.Add(columnValue(kReader.GetValue(i)));
                    }
                    akRows.Add(akColumns);
                }
            }
        }

        return akRows;
    }

    /// <summary>
    /// Adds a row holding the values in column order.
    /// </summary>
    public void InsertInto(string sTable, int[] anValues)
    {
        using (SqliteCommand kCommand = command())
        {
            string sSql = "INSERT INTO " + quote(sTable) + " VALUES (";

            for (int i = 0; i < anValues.Length; i++)
            {
                sSql += (i == 0 ? "@p" : ", @p") + i;
                kCommand.Parameters.AddWithValue("@p" + i, (long)anValues[i]);
            }

            kCommand.CommandText = sSql + ")";
            kCommand.ExecuteNonQuery();
        }
    }

    /// <summary>
    /// Deletes the rows whose first column (the key, e.g. the scene id sId of Scene_Color) holds the
    /// value.
    /// </summary>
    public void DeleteContentFromWhere(string sTable, string sValue)
    {
        string sKeyColumn = firstColumn(sTable);

        using (SqliteCommand kCommand = command())
        {
            kCommand.CommandText = "DELETE FROM " + quote(sTable) + " WHERE " + quote(sKeyColumn) + " = @p0";
            kCommand.Parameters.AddWithValue("@p0", sValue);
            kCommand.ExecuteNonQuery();
        }
    }

    private SqliteCommand command()
    {
        return m_kConnection.CreateCommand();
    }

    /// <summary>
    /// The name of the table's first column.
    /// </summary>
    private string firstColumn(string sTable)
    {
        using (SqliteCommand kCommand = command())
        {
            kCommand.CommandText = "SELECT name FROM pragma_table_info(@p0) ORDER BY cid LIMIT 1";
            kCommand.Parameters.AddWithValue("@p0", sTable);

            return (string)kCommand.ExecuteScalar();
        }
    }

    /// <summary>
    /// A table or column name in double quotes, so it is never read as SQL; values go in as
    /// parameters, and the columns' numeric affinity compares a number given as text as a number.
    /// </summary>
    private static string quote(string sName)
    {
        return "\"" + sName.Replace("\"", "\"\"") + "\"";
    }

    private static object columnValue(object kValue)
    {
        if (kValue is long || kValue is double)
        {
            return Convert.ToSingle(kValue, CultureInfo.InvariantCulture);
        }

        return kValue;
    }
}
