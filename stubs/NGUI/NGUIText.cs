// Stand-in of NGUI's NGUIText: markup parsing and line wrapping; with no glyph metrics, a character is
// counted as finalSize wide (CJK) or half that (other scripts).
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public static Font dynamicFont;
	public static int fontSize = 16;
	public static int finalSize = 0;
	public static int rectWidth = 1000000;
	public static int rectHeight = 1000000;
	public static int maxLines = 0;
	public static bool encoding = false;

	/// <summary>
	/// The request argument is ignored and no characters are requested from dynamicFont; NGUI also
	/// scales finalSize by pixel density, while here finalSize only takes fontSize when it is
	/// unset.
	/// </summary>
	public static void Update (bool request)
	{
		if (finalSize <= 0) finalSize = fontSize;
	}

	static float GlyphWidth (char ch)
	{
		int size = finalSize > 0 ? finalSize : fontSize;
		return ch >= 0x2E80 ? size : size * 0.5f;
	}

	/// <summary>Breaks the text into lines no wider than rectWidth; false when it does not all fit.</summary>
	public static bool WrapText (string text, out string finalText)
	{
		if (string.IsNullOrEmpty(text))
		{
			finalText = "";
			return true;
		}
		int size = finalSize > 0 ? finalSize : fontSize;
		int lineLimit = maxLines > 0 ? maxLines : int.MaxValue;
		if (size > 0) lineLimit = Mathf.Min(lineLimit, Mathf.Max(1, rectHeight / size));

		StringBuilder sb = new StringBuilder();
		int lines = 1;
		float x = 0f;
		int sub = 0;
		bool bold = false, italic = false, underline = false, strike = false, ignoreColor = false;
		for (int i = 0; i < text.Length; )
		{
			int start = i;
			if (encoding && ParseSymbol(text, ref i, null, false, ref sub, ref bold, ref italic, ref underline, ref strike, ref ignoreColor))
			{
				sb.Append(text, start, i - start);
				continue;
			}
			char ch = text[i];
			if (ch == '\n')
			{
				if (lines >= lineLimit)
				{
					finalText = sb.ToString();
					return false;
				}
				++lines;
				x = 0f;
				sb.Append(ch);
				++i;
				continue;
			}
			float w = GlyphWidth(ch);
			// A line breaks before whichever character overflows, even mid-word; NGUI breaks at
			// spaces where it can and cuts a word only when it alone is too wide.
			if (x > 0f && x + w > rectWidth)
			{
				if (lines >= lineLimit)
				{
					finalText = sb.ToString();
					return false;
				}
				++lines;
				x = 0f;
				sb.Append('\n');
			}
			sb.Append(ch);
			x += w;
			++i;
		}
		finalText = sb.ToString();
		return true;
	}

	/// <summary>
	/// Reads one markup tag ([RRGGBB], [RRGGBBAA], [-], [b], [i], [u], [s], [c], [sub], [sup], [url=..] and
	/// their closing forms) at index; moves index past it and returns true, or returns false when there is none.
	/// </summary>
	public static bool ParseSymbol (string text, ref int index, BetterList<Color> colors, bool premultiply,
		ref int sub, ref bool bold, ref bool italic, ref bool underline, ref bool strike, ref bool ignoreColor)
	{
		int length = text.Length;
		if (index + 3 > length || text[index] != '[') return false;

		if (text[index + 2] == ']')
		{
			switch (text[index + 1])
			{
				case '-':
					if (colors != null && colors.size > 1) colors.Remove(colors[colors.size - 1]);
					index += 3;
					return true;
				case 'b': bold = true; index += 3; return true;
				case 'i': italic = true; index += 3; return true;
				case 'u': underline = true; index += 3; return true;
				case 's': strike = true; index += 3; return true;
				case 'c': ignoreColor = true; index += 3; return true;
			}
		}

		if (index + 4 <= length && text[index + 1] == '/' && text[index + 3] == ']')
		{
			switch (text[index + 2])
			{
				case 'b': bold = false; index += 4; return true;
				case 'i': italic = false; index += 4; return true;
				case 'u': underline = false; index += 4; return true;
				case 's': strike = false; index += 4; return true;
				case 'c': ignoreColor = false; index += 4; return true;
			}
		}

		if (string.CompareOrdinal(text, index, "[sub]", 0, 5) == 0) { sub = 1; index += 5; return true; }
		if (string.CompareOrdinal(text, index, "[sup]", 0, 5) == 0) { sub = 2; index += 5; return true; }
		if (string.CompareOrdinal(text, index, "[/sub]", 0, 6) == 0 || string.CompareOrdinal(text, index, "[/sup]", 0, 6) == 0)
		{
			sub = 0;
			index += 6;
			return true;
		}
		if (string.CompareOrdinal(text, index, "[/url]", 0, 6) == 0) { index += 6; return true; }
		if (string.CompareOrdinal(text, index, "[url=", 0, 5) == 0)
		{
			int close = text.IndexOf(']', index + 5);
			if (close != -1)
			{
				index = close + 1;
				return true;
			}
			index = length;
			return true;
		}

		if (index + 8 <= length && text[index + 7] == ']' && IsHex(text, index + 1, 6))
		{
			// The premultiply argument is ignored here; NGUI blends such colours by their alpha
			// before adding them.
			if (colors != null) colors.Add(ParseColor(text, index + 1, false));
			index += 8;
			return true;
		}
		if (index + 10 <= length && text[index + 9] == ']' && IsHex(text, index + 1, 8))
		{
			if (colors != null) colors.Add(ParseColor(text, index + 1, true));
			index += 10;
			return true;
		}
		return false;
	}

	static bool IsHex (string text, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
			if (!System.Uri.IsHexDigit(text[i])) return false;
		return true;
	}

	static Color ParseColor (string text, int start, bool withAlpha)
	{
		float r = System.Convert.ToInt32(text.Substring(start, 2), 16) / 255f;
		float g = System.Convert.ToInt32(text.Substring(start + 2, 2), 16) / 255f;
		float b = System.Convert.ToInt32(text.Substring(start + 4, 2), 16) / 255f;
		float a = withAlpha ? System.Convert.ToInt32(text.Substring(start + 6, 2), 16) / 255f : 1f;
		return new Color(r, g, b, a);
	}

	/// <summary>The colour as six hex digits, RRGGBB.</summary>
	public static string EncodeColor (Color c)
	{
		int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
		int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
		int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
		return r.ToString("X2") + g.ToString("X2") + b.ToString("X2");
	}
}
