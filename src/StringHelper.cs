/*
 * Static string helpers for cutting text between markers or indices, splitting, joining with
 * spaces, trimming spaces, and testing whether a line is blank or only line-ending characters.
 * isConversation combines the last two tests.
 */
using System;

internal class StringHelper
{
	
	public StringHelper(){}
	
	~StringHelper(){}
	
	/// <summary>
	/// Returns the text after the first kFirst: "key=value" with "=" gives "value". If kFirst is
	/// absent, the input is returned unchanged.
	/// </summary>
	public static string subString(string kString, string kFirst)
	{
		int findFirst = kString.IndexOf(kFirst);
		
		if(findFirst < 0)
			return kString;
		
		return kString.Substring(findFirst+kFirst.Length);
	}
	
	public static string subString(string kString, string kFirst, string kLast)
	{
		return subString(kString, kFirst, kLast, false);
	}
	
	/// <summary>
	/// kLast is searched from the start of the string, not after kFirst. If kFirst is absent or
	/// kLast comes before it, the input is returned. "[abc]" with "[" and "]" gives "abc", or
	/// "[abc" when bKeepFirstKey is true.
	/// </summary>
	public static string subString(string kString, string kFirst, string kLast, bool bKeepFirstKey)
	{
		int findFirst = kString.IndexOf(kFirst);
		int findLast = kString.IndexOf(kLast);
		
		if(findFirst < 0 || findLast < findFirst)
			return kString;
		
		string kResult =  kString.Substring(findFirst, findLast - findFirst);
		
		if(bKeepFirstKey)
			return kResult;
		
		return kResult.Substring(kFirst.Length);
	}
	
	/// <summary>
	/// nEndIndex is exclusive. A negative start or an end before the start returns the input
	/// unchanged.
	/// </summary>
	public static string cutString(string sString, int nStartIndex, int nEndIndex)
	{
		if(nStartIndex < 0 || nEndIndex < nStartIndex){
			return sString;
		}
		
		string sResult = sString.Substring(nStartIndex, nEndIndex - nStartIndex);

		return sResult;
	}
	
	/// <summary>
	/// An index past the last part gives an empty string instead of an exception.
	/// </summary>
	public static string splitString(char cSplitSign, string sStringToSplit, uint unReturnIndex)
	{
		string[] asSplitString = sStringToSplit.Split(cSplitSign);
		
		if(unReturnIndex >= asSplitString.Length) {
			return string.Empty;
		}
		
		return asSplitString[unReturnIndex];
	}
	
	/// <summary>
	/// nEndIndex is inclusive: {"a","b","c"} from 0 to 2 gives "a b c". An end index outside the
	/// array or a start past the end gives an empty string.
	/// </summary>
	public static string joinWithSpaces(string[] asString, int nStartIndex, int nEndIndex)
	{
		string sReturnString = string.Empty;
		
		if(asString.Length <= nEndIndex || nStartIndex > nEndIndex) {
		
			return string.Empty;
		}
		
		for(int i = nStartIndex; i < nEndIndex; i++) {
			sReturnString += asString[i] + " ";
		}

		return sReturnString + asString[nEndIndex];
	}
	
	public static void removeSpacesAtFirstAndLastChar(ref string sConditionName)
	{
		// Strings shorter than two characters are left as they are, so a single " " is not
		// trimmed.
		if(sConditionName.Length < 2) {
			
			return;
		}
		
		while(sConditionName.Length > 0) {
			if(sConditionName[0] == ' ') {
				sConditionName = cutString(sConditionName, 1, sConditionName.Length);
			}
			else {
				break;
			}
		}
		
		for(int i = sConditionName.Length - 1; i >= 0; i--) {
			if(sConditionName[i] == ' ') {
				sConditionName = cutString(sConditionName, 0, sConditionName.Length - 1);
			}
			else {
				break;
			}
		}
	}
	
	/// <summary>
	/// True for an empty string or one made only of spaces.
	/// </summary>
	public static bool isStringEmpty(string sString)
	{
		for(int i = 0; i < sString.Length; i++) {
			if(sString[i] != ' ') {
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// True when every character is a backslash, 'r' or 'n', as in the literal text \r\n. An empty
	/// string also returns true.
	/// </summary>
	public static bool isLineEnding(string sText)
	{
		for(int i = 0; i < sText.Length; i++) {
			if(sText[i] != '\\' && sText[i] != 'r' && sText[i] != 'n') {
				return false;
			}
		}
		
		return true;
	}
	
	public static bool isConversation(string sText)
	{
		if(isStringEmpty(sText) || isLineEnding(sText)) {
			return false;
		}
		
		return true;
	}
}
