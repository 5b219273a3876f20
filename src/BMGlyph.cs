/*
 * Holds one bitmap glyph's source rectangle, draw offsets, advance and kerning, with methods to
 * look up, set and trim those values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BMGlyph
{
	public int index;
	public int x;
	public int y;
	public int width;
	public int height;
	public int offsetX;
	public int offsetY;
	public int advance;
	public int channel;
	/// <summary>
	/// Stores flat pairs of previous character and amount: after SetKerning(65, -2) the list is
	/// [65, -2], and GetKerning(65) returns -2.
	/// </summary>
	public List<int> kerning;

	/// <summary>
	/// Retrieve the kerning amount for the specified character.
	/// </summary>

	public int GetKerning (int previousChar)
	{
		// No list, or a previous character of 0, means no kerning.
		if (kerning != null && previousChar != 0)
		{
			for (int i = 0, imax = kerning.Count; i < imax; i += 2)
			{
				if (kerning[i] == previousChar)
				{
					return kerning[i + 1];
				}
			}
		}
		return 0;
	}

	public void SetKerning(int previousChar, int amount)
	{
		if (kerning == null) kerning = new List<int>();

		for (int i = 0; i < kerning.Count; i += 2)
		{
			if (kerning[i] == previousChar)
			{
				kerning[i + 1] = amount;
				return;
			}
		}

		kerning.Add(previousChar);
		kerning.Add(amount);
	}

	/// <summary>
	/// Trimming the glyph will adjust its offset and UV coordinates to fit the given rectangle.
	/// </summary>

	public void Trim (int xMin, int yMin, int xMax, int yMax)
	{
		int x1 = x + width;
		int y1 = y + height;

		// Moving the left edge in also raises offsetX by the same amount: x 10 and width 20 with
		// xMin 12 become x 12, width 18 and offsetX + 2.
		if (x < xMin)
		{
			int offset = xMin - x;
			x += offset;
			width -= offset;
			offsetX += offset;
		}

		if (y < yMin)
		{
			int offset = yMin - y;
			y += offset;
			height -= offset;
			offsetY += offset;
		}

		if (x1 > xMax) width -= x1 - xMax;
		if (y1 > yMax) height -= y1 - yMax;
	}
}
