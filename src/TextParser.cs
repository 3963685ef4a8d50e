using UnityEngine;
using System;
using System.Collections.Generic;

/**
 * Parses all non street-specific text
 * */
public class TextParser : Parser
{
	private ParserDictionary m_kParserDictionary;

	public TextParser(GameManager kGameManager)
	{
		m_kGameManager = kGameManager;
		m_kParserDictionary = new ParserDictionary ();
		m_kCheckConditions = new CheckConditions (kGameManager);

		m_akSceneBlocks = new Dictionary<string, string[]> ();
		m_akCityBlocks = new Dictionary<string, string[]> ();
	}

	~TextParser()
	{
	}

	/** 
	 * Checks for valid ids and blocks and conditions.
	 * Then gathers all the text that should be displayed.
	 **/
	public override string[,] text(string sInput)
	{
		// Scene ids come first, followed by city ids. Each group has already passed its own
		// condition check.
		List<string> kIdList = getIds (sInput);

		string sObject = string.Empty;
		string sScene = string.Empty;
		string sStorytellerText = string.Empty;
		string sChoiceOneText = string.Empty;
		string sChoiceTwoText = string.Empty;

		if(kIdList.Count > 0)
		{
			// Ids are sorted before evaluation, so the narration and choices are gathered in
			// sorted order, not in the order the words were typed.
			sortIDs(kIdList);

			for(int i = 0; i < kIdList.Count; i++)
			{
				string sId = kIdList[i];
				// Each id is evaluated against the scene blocks first, then the city blocks, with
				// both passes writing into the same ref strings.
				evaluateId(sId, ref sObject, ref sScene, ref sStorytellerText, ref sChoiceOneText, ref sChoiceTwoText, m_akSceneBlocks);
				evaluateId(sId, ref sObject, ref sScene, ref sStorytellerText, ref sChoiceOneText, ref sChoiceTwoText, m_akCityBlocks);
			}

			return idsWithText(sObject, sScene, sStorytellerText, sChoiceOneText, sChoiceTwoText, kIdList);
		}

		return wrongInput (sInput);
	}

	/// <summary>
	/// Uses only the city blocks. It returns a single row with the id in front of the five gathered
	/// strings.
	/// </summary>
	public string[] textFromCityId(string sId)
	{
		string sObject = string.Empty;
		string sScene = string.Empty;
		string sStorytellerText = string.Empty;
		string sChoiceOneText = string.Empty;
		string sChoiceTwoText = string.Empty;

		evaluateId(sId, ref sObject, ref sScene, ref sStorytellerText, ref sChoiceOneText, ref sChoiceTwoText, m_akCityBlocks);

		return new string[]{sId, sObject, sScene, sStorytellerText, sChoiceOneText, sChoiceTwoText};
	}

	/** 
	 * The player entered something regularly not picked up by the normal text system.
	 * This function checks to see if it's a valid command in the command dictionary,
	 * and then tries to find an object in the scene that corrosponds with the 
	 * inputed text.
	 * If it can't do any of the above it just spits out "Input not understood" in the 
	 * storyteller
	 **/
	private string[,] wrongInput(string sInput)
	{
		string sCommand = string.Empty;

		// Splits on single spaces, so repeated spaces give empty words. Empty input still yields
		// one element, so words[0] exists.
		string[] words = System.Text.RegularExpressions.Regex.Split(sInput," " );

		if(m_kParserDictionary.validCommand(words[0]))
		{
			if(findObjectInScene(sInput))
			{
				return standardText(sInput);
			}else
			{
				for(int i = 1; i < words.Length; i++)
				{
					// Leaves the trailing space off the last word. "take red key" gives "red key".
					if((words.Length-1) == i)
					{
						sCommand += words[i];
					}else
					{
						sCommand += words[i] + " ";
					}
				}
			}
		}else
		{
			// When the first word is not a command, the whole input is echoed back.
			sCommand = sInput;
		}

		return new string[,]{{"0", "\"" + sCommand + "\" Is not understood.", "None", string.Empty, string.Empty, string.Empty  }};
	}

	/** 
	 * Splits the string and takes out the command.
	 * Goes through all objects in the scene, when it finds one
	 * whose ToLower() name starts with the ToLower() inputed string, it returns true.
	 */
	private bool findObjectInScene(string sInput)
	{
		string[] words = System.Text.RegularExpressions.Regex.Split(sInput," " );

		string sText = string.Empty;

		for(int i = 1; i < words.Length; i++)
		{
			// If there is only one word, sText stays empty, and every name starts with "", so any
			// child of "Layers" counts as a match.
			sText += words[i];

			if(i < (words.Length - 1))
			{
				sText += " ";
			}
		}

		// Only direct children of "Layers" are checked. If that object is missing, Find returns
		// null and this line throws.
		Transform layersObject = GameObject.Find("Layers").transform;

		foreach(Transform og in layersObject)
		{
			if(og.name.ToLower().StartsWith(sText.ToLower()))
			{
				return true;
			}
		}

		return false;

	}

	/** 
	 * Looks for a standard command
	 * */
	private string[,] standardText(string sInput)
	{
		string[] words = System.Text.RegularExpressions.Regex.Split(sInput, " ");

		string sCommand = words[0];

		if(sCommand == "examine")
		{
			// Exact type match, so subclasses of these cities get the plain ids.
			if(m_kGameManager.City.GetType() == typeof(WestAmerica) || m_kGameManager.City.GetType() == typeof(Mine))
			{
				return new string[,]{{"XX_XX_3B", Text.Standard.LookDontWork(), "Story-Teller", string.Empty, string.Empty, string.Empty  }};
			}else
			{
				return new string[,]{{"XX_XX_3", Text.Standard.LookDontWork(), "Story-Teller", string.Empty, string.Empty, string.Empty  }};
			}
		}else
		{
			// Any command other than "examine" gets the take reply.
			if(m_kGameManager.City.GetType() == typeof(WestAmerica))
			{
				return new string[,]{{"XX_XX_4B", Text.Standard.TakeDontWork(), "Story-Teller", string.Empty, string.Empty, string.Empty }};
			}else
			{
				return new string[,]{{"XX_XX_4", Text.Standard.TakeDontWork(), "Story-Teller", string.Empty, string.Empty, string.Empty }};
			}
		}

	}

	/** 
	 * Checks the dictionaries for valid ids triggered by the input.
	 * Cuts the string on " " and compares every item with the keys
	 * in the dictionaries.
	 * Then it checks the conditions for the given blocks
	 * */
	protected override List<string> getIds(string sInput)
	{
		List<string> kCityIds = new List<string> ();
		List<string> kSceneIds = new List<string> ();

		addIds(kSceneIds, sInput, m_akSceneBlocks);
		m_kCheckConditions.removeIrregularIds(kSceneIds, m_akSceneBlocks, sInput);

		addIds(kCityIds, sInput, m_akCityBlocks);
		m_kCheckConditions.removeIrregularIds(kCityIds, m_akCityBlocks, sInput);

		kSceneIds.AddRange (kCityIds);

		return kSceneIds;
	}
}
