/*
 * Filters block ids by whether Jerrod stands inside a rectangle given in each block's condition
 * field. The rectangle is written as x,y,width,height in HD screen coordinates, optionally
 * prefixed with ! to require being outside.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class RectangleConditions : Conditions
{
	private GameManager m_kGameManager;

	public RectangleConditions(GameManager kGameManager)
	{
		m_kGameManager = kGameManager;
	}

	~RectangleConditions()
	{
	}

	public override void removeIrregularIds(List<string> asIds, Dictionary<string, string[]> akBlocks)
	{
		List<string> asIrregularIds = new List<string>();

		for (int i = 0; i < asIds.Count; i++)
		{
			// Field 12 of a block holds the rectangle; an empty field keeps the id.
			string sRectanlge = akBlocks[asIds[i]][12];

			if (!StringHelper.isStringEmpty(sRectanlge))
			{
				if (!checkCondition(sRectanlge))
				{
					asIrregularIds.Add(asIds[i]);
				}
			}
		}

		// Removal runs after the scan so the list is not changed while it is indexed.
		for (int i = 0; i < asIrregularIds.Count; i++)
		{
			asIds.Remove(asIrregularIds[i]);
		}
	}

	protected override bool evaluateCondition(string sRectangle)
	{
		StringHelper.removeSpacesAtFirstAndLastChar(ref sRectangle);

		bool bIrregularRectangle = sRectangle[0] == '!' ? true : false;

		string[] asRectangle = Regex.Split
		(
			bIrregularRectangle ? StringHelper.cutString(sRectangle, 1, sRectangle.Length) : sRectangle,
			","
		);
		
		// Fewer than four numbers fails even with a leading !.
		if (asRectangle.Length < 4)
		{
			return false;
		}
		
		Rect kRect = new Rect
		(
			Convert.ToInt32(asRectangle[0]),
			Convert.ToInt32(asRectangle[1]),
			Convert.ToInt32(asRectangle[2]),
			Convert.ToInt32(asRectangle[3])
		);
		DebugDraw.hdRectangle(kRect.x, kRect.y, kRect.width, kRect.height, Color.red, 5.0f);

		// Jerrod's position goes to pixels, then HD space, to match the rectangle. Example:
		// !0,0,100,50 with Jerrod at (20,10) returns false.
		Vector2 kJerrodPosition = Calculator.UnityToPixel(m_kGameManager.Jerrod.getPosition());
		kJerrodPosition = Calculator.ScreenToHd(kJerrodPosition);
		
		if (bIrregularRectangle)
		{
			return !kRect.Contains(kJerrodPosition);
		}
		
		return kRect.Contains(kJerrodPosition);
	}
}
