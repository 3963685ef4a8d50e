/*
 * Writes a SaveData to a named file under the Saves folder of the app's persistent data path with
 * BinaryFormatter, and reads one back. Each method catches any exception, logs a message from Text
 * plus the exception text, and returns false; the stream is closed in finally on every path.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveGame
{
    public SaveGame()
    {
    }

    ~SaveGame()
    {
    }

    public bool save(string sName, SaveData kSaveData)
    {
        Stream kStream = null;

        bool bSucceeded = false;
        try
        {
            // Make save file
            string sLocation = string.Empty;
            sLocation = Application.persistentDataPath;
            // The Saves folder must already exist, since File.Open with FileMode.Create throws
            // when a directory in the path is missing, which leads to the catch and a false
            // result.
            sLocation += "/Gold Rush! Anniversary/Saves/";

            Debug.Log("SaveGame::save Writing Stream to Disk.");

            // FileMode.Create replaces any existing file of the same name.
            kStream = File.Open(sLocation + sName, FileMode.Create);
            BinaryFormatter kBinaryFormatter = new BinaryFormatter();

            // The following line fixes a crash on IOS.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

            // bSucceeded turns true only after Serialize returns, so a throw partway through
            // leaves the result false.
            kBinaryFormatter.Serialize(kStream, kSaveData);
            bSucceeded = true;
        }

        catch (Exception kException)
        {
            Debug.LogError(Text.CouldntSave());
            Debug.Log("SaveGame::save Failed to serialize object to a file " + sName + " (Reason: " + kException.ToString() + ")");
        }

        finally
        {
            if (kStream != null)
            {
                kStream.Close();
            }
        }

        return bSucceeded;
    }

    /// <summary>
    /// kSaveData is passed by ref so the deserialized object replaces the caller's; if any step
    /// fails before that assignment, the caller's object is left as it was.
    /// </summary>
    public bool load(string sName, ref SaveData kSaveData)
    {
        Stream kStream = null;

        bool bSucceeded = false;

        try
        {
            Debug.Log("SaveGame::load Reading Stream from Disk. from: " + sName);
            // Check if a saved scene data file exists
            string sLocation = string.Empty;
            sLocation = Application.persistentDataPath;
            sLocation += "/Gold Rush! Anniversary/Saves/";
            Debug.Log("Open File With Filestream. PATH: " + sLocation + sName);
            // An empty name or a missing file returns false at once without logging an error;
            // finally still runs with the stream null.
            if (File.Exists(sLocation + sName) == false || sName == string.Empty)
            {
                return false;
            }
            kStream = File.Open(sLocation + sName, FileMode.Open, FileAccess.Read);
            BinaryFormatter kBinaryFormatter = new BinaryFormatter();

            Debug.Log("File Open Success");

            if (kStream == null)
            {
                return false;
            }

            // The following line fixes a crash on IOS.
            Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

            // Cast deserialized data to SaveData type and return it
            kSaveData = (SaveData)kBinaryFormatter.Deserialize(kStream);
            Debug.Log("SaveData Output: " + kSaveData);
            bSucceeded = true;
        }
        catch (Exception kException)
        {
            Debug.LogError(Text.CouldntLoad());
            Debug.Log("SaveGame::load Failed to deserialize a file " + sName + " (Reason: " + kException.ToString() + ")");
        }

        finally
        {
            if (kStream != null)
            {
                kStream.Close();
            }
        }

        return bSucceeded;
    }
}
