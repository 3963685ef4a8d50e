/*
 * Maps player verbs to canonical command words. translate swaps a known synonym for its canonical
 * word and returns any other word unchanged, while validCommand accepts only the canonical words,
 * so input has to be translated first. For example, "grab" becomes "acquire", which validCommand
 * accepts, though it would reject "grab" itself.
 */
using System.Collections.Generic;

public class ParserDictionary
{
    private Dictionary<string, string> m_asDictionary;

    public ParserDictionary()
    {
        // Keys are synonyms and values are canonical words. The default comparer is
        // case-sensitive, so "Look" is not translated.
        m_asDictionary = new Dictionary<string, string>();

        m_asDictionary.Add("talk", "speak");
        m_asDictionary.Add("look", "examine");
        m_asDictionary.Add("l", "examine");
        m_asDictionary.Add("search", "examine");
		m_asDictionary.Add("see", "examine");
		m_asDictionary.Add("get", "acquire");
		m_asDictionary.Add("grab", "acquire");
        m_asDictionary.Add("take", "acquire");
        m_asDictionary.Add("pick", "acquire");
        m_asDictionary.Add("buy", "acquire");
        m_asDictionary.Add("obtain", "acquire");
		m_asDictionary.Add("donate", "contribute");
		m_asDictionary.Add("drop", "contribute");
		m_asDictionary.Add("give", "contribute");
    }

    /// <summary>
    /// Translates the input string. 
    /// </summary>
    public string translate(string sInput)
    {
        if (m_asDictionary.ContainsKey(sInput))
        {
            return m_asDictionary[sInput];
        }

        return sInput;
    }

    /// <summary>
    /// Returns true if the command passed is valid in the parser dictionary. 
    /// </summary>
    public bool validCommand(string sCommand)
    {
        // Scans the values rather than the keys, so only speak, examine, acquire and contribute
        // count as valid. Any other input, null included, falls through to false.
        foreach (string sValidCommand in m_asDictionary.Keys)
        {
            if (m_asDictionary[sValidCommand] == sCommand)
            {
                return true;
            }
        }

        return false;
    }

}
