// Stand-in of NGUI's UILabel: keeps its text, font settings and effect; draws nothing.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;
	[SerializeField] Font mTrueTypeFont;
	[SerializeField] UIFont mFont;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] bool mEncoding = true;

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set { mFontSize = value; }
	}

	public FontStyle fontStyle
	{
		get { return mFontStyle; }
		set { mFontStyle = value; }
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { mFont = value; }
	}

	/// <summary>Either the bitmap font or the dynamic font, whichever is set.</summary>
	public Object ambigiousFont
	{
		get { return mFont != null ? (Object)mFont : mTrueTypeFont; }
		set
		{
			UIFont bf = value as UIFont;
			if (bf != null)
			{
				mFont = bf;
				mTrueTypeFont = null;
			}
			else
			{
				mTrueTypeFont = value as Font;
				mFont = null;
			}
		}
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { mEncoding = value; }
	}

	/// <summary>Copies this label's settings into NGUIText, ready for WrapText.</summary>
	public void UpdateNGUIText ()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.finalSize = mFontSize;
		NGUIText.dynamicFont = mTrueTypeFont;
		NGUIText.rectWidth = mWidth;
		NGUIText.rectHeight = mHeight;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.encoding = mEncoding;
		NGUIText.Update(false);
	}

	/// <summary>No glyphs are laid out: a touch on the label is on its first link (null for none).</summary>
	public string GetUrlAtPosition (Vector3 worldPos)
	{
		System.Text.RegularExpressions.Match url = System.Text.RegularExpressions.Regex.Match(mText ?? "", @"\[url=([^\]]*)\]");
		return url.Success ? url.Groups[1].Value : null;
	}
}
