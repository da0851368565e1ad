/*
 * Extends the sprite widget with gray and black flags, which the setters only store, and sets the
 * sprite color from a hex string.
 */
using UnityEngine;

/// <summary>
/// 项目的图片控件：可置灰、置黑，可按色值字符串设置颜色
/// </summary>
public class RenlabexUISprite : UISprite
{
    bool mGray = false;
    bool mBlack = false;

    /// <summary>
    /// 置灰显示
    /// </summary>
    public bool gray
    {
        get { return mGray; }
        set { mGray = value; }
    }

    /// <summary>
    /// 置黑显示
    /// </summary>
    public bool black
    {
        get { return mBlack; }
        set { mBlack = value; }
    }

    /// <summary>
    /// 按十六进制色值（如 "ebd6a6"）设置颜色
    /// </summary>
    public void SetColor(string strColor)
    {
        // Null or empty input returns early and keeps the current color.
        if (string.IsNullOrEmpty(strColor))
        {
            return;
        }
        color = CTools.HexStringToColor(strColor);
    }
}
