/*
 * Fills one season task row from a TombOrderTotleTask: the title, the description, the experience
 * count, the finished marker and an optional background texture, then runs the base Init.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

public class UiTombOrderSeasonTaskItem : NGUIPanelBase
{
    public UILabel title;
    public UILabel des;
    public UISprite icon;
    public UILabel count;
    public GameObject isFinish;
    public UITexture bg;
    private UiWelfareLogic m_iLogic;
    private TombOrderInfo.TombOrderTotleTask itemInfo;

    public void Init(TombOrderInfo.TombOrderTotleTask info)
    {
        m_iLogic = UiLogic as UiWelfareLogic;
        itemInfo = info;
        title.text = CTools.GetTextByStrID(itemInfo.Data.Name);
        // The description placeholders receive finishNum first and Para1 second.
        des.text = CTools.GetTextByStrID(itemInfo.Data.Des, new object[] { itemInfo.finishNum, itemInfo.Data.Para1 });
        count.text = itemInfo.Data.exp.ToString();
        ToolsForUI.FastSetActive(isFinish, itemInfo.isFinish);
        if (bg != null)
        {
            SetTexture(bg, info.Data.pic);
        }

        base.Init();
    }
}
