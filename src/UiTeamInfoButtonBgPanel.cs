/*
 * Shows a background sprite stretched to the height passed to SetData, and hides it again on
 * Release.
 */
using UnityEngine;
using RENLABEX.Ui;

public class UiTeamInfoButtonBgPanel : NGUIPanelBase
{
    public UISprite m_TransBg;
    /// <summary>
    /// 设置UI的数据
    /// </summary>
    public void SetData(int bgHeight)
    {
        m_TransBg.height = bgHeight;
        m_TransBg.gameObject.SetActive(true);
    }

    public override void Release()
    {
        m_TransBg.gameObject.SetActive(false);
        base.Release();
    }
}
