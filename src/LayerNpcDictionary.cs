/*
 * Static name tables loaded from two text assets and used to translate NPC and layer names for
 * captions in the current language. initialize must run first, because the lookups use the
 * dictionaries it creates.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public static class LayerNpcDictionary
{
	private static System.Collections.Generic.Dictionary<string, string> m_asLayerDictionary;
	private static System.Collections.Generic.Dictionary<string, string> m_asEnglishNpcDictionary;
	private static System.Collections.Generic.Dictionary<string, string> m_asGermanNpcDictionary;
	public static void initialize(TextAsset kLayerText, TextAsset kNpcText)
	{
		m_asLayerDictionary = new Dictionary<string, string>();
		m_asEnglishNpcDictionary = new Dictionary<string, string>();
		m_asGermanNpcDictionary = new Dictionary<string, string>();
		try
		{
			// Fields are split on ';' or CRLF, so all rows flatten into one array. A duplicate key
			// makes Add throw; the exception is only logged. The tables then hold the rows added
			// before it, and a failure in the layer file skips the NPC file.
			string input = kLayerText.text;
			string input2 = kNpcText.text;
			parseLayer(input);
			parseNpc(input2);
		}
		catch (Exception e)
		{
			UnityEngine.Debug.Log(e.Message);
		}
	}
	public static string translateForCaption(string sName)
	{
		// An empty name is returned unchanged, which also keeps sName[0] from failing.
		if (sName == string.Empty)
		{
			return sName;
		}
		string text = translateNpc(sName);
		// A translation that equals its key falls through to the layer table.
		if (text != sName)
		{
			return text;
		}
		if (GameData.English)
		{
			return sName;
		}
		// Only the first character is upper-cased: "wagon" becomes "Wagon" before the lookup.
		string sCapitalizedName = sName[0].ToString().ToUpper() + StringHelper.cutString(sName, 1, sName.Length);
		if (m_asLayerDictionary.ContainsKey(sCapitalizedName))
		{
			return m_asLayerDictionary[sCapitalizedName];
		}
		return sCapitalizedName;
	}
	public static string translateNpc(string sName)
	{
		if (sName == string.Empty)
		{
			return sName;
		}
		if (GameData.English)
		{
			if (m_asEnglishNpcDictionary.ContainsKey(sName))
			{
				return m_asEnglishNpcDictionary[sName];
			}
		}
		else if (m_asGermanNpcDictionary.ContainsKey(sName))
		{
			return m_asGermanNpcDictionary[sName];
		}
		return sName;
	}
	private static void parseLayer(string kInput)
	{
		string[] asFields = System.Text.RegularExpressions.Regex.Split(kInput, ";|\r\n");
		// Two columns per row; starting at index 2 skips the header row.
		for (int i = 2; i < asFields.Length - 1; i += 2)
		{
			m_asLayerDictionary.Add(asFields[i], asFields[i + 1]);
		}
	}
	private static void parseNpc(string kInput)
	{
		string[] asFields = System.Text.RegularExpressions.Regex.Split(kInput, ";|\r\n");
		// Three columns per row: key, English, German. With "k;e;g" as the header followed by
		// "a;b;c", index 3 adds a to b in the English table and a to c in the German one.
		for (int i = 3; i < asFields.Length - 2; i += 3)
		{
			m_asEnglishNpcDictionary.Add(asFields[i], asFields[i + 1]);
		}
		for (int j = 3; j < asFields.Length - 2; j += 3)
		{
			m_asGermanNpcDictionary.Add(asFields[j], asFields[j + 2]);
		}
	}
}
