// Stand-in of NGUI's UISpriteData: one sprite's rectangle inside an atlas.
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
}
