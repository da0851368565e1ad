// Stand-in of NGUI's UISprite: keeps its atlas and sprite name; draws nothing.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	// A kept string of a loaded prefab is never null (the serializer leaves "").
	[SerializeField] string mSpriteName = "";
	[SerializeField] Vector4 mBorder = Vector4.zero;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public override Vector4 border
	{
		get { return mBorder; }
		set { mBorder = value; }
	}
}
