/*
 * Fills one row of a ranking list from a player's rank entry. SetData alternates a light or dark
 * background by row index and shows a medal sprite for the top three ranks or a plain number
 * otherwise. It looks up the head icon from the role table by career and sex, then writes the
 * name, union name and score. A null entry returns at once and leaves the row as it was.
 */
using RENLABEX;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOperateActivityRankBattleRankItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("排名label")]
        UILabel RankLevel;

        [SerializeField]
        [Header("排名图片")]
        RenlabexUISprite RankLevelSprite;

        [SerializeField]
        [Header("头像")]
        UISprite HeadIcon;

        [SerializeField]
        [Header("名字label")]
        UILabel RankName;

        [SerializeField]
        [Header("公会名字")]
        UILabel UnionName;

        [SerializeField]
        [Header("榜单数值")]
        UILabel RankScore;

        [SerializeField]
        [Header("底图-亮")]
        GameObject LightBg;

        [SerializeField]
        [Header("底图-暗")]
        GameObject DarkBg;

        public UiOperateActivityRankBattleRankItemPanel()
            : base()
        {
        
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetData(int _RankType/*1战力，2全服总战力，101竞技场*/, UiOperateActivityRankBattleRankLogic.CRankPlayerInfo _info, int _index)
        {
            if (_info == null) {
                return;
            }

            // Even indexes get the light background and odd ones the dark, so rows 0, 1, 2 are
            // light, dark, light.
            ToolsForUI.FastSetActive(LightBg, _index % 2 == 0);
            ToolsForUI.FastSetActive(DarkBg, _index % 2 != 0);

            // Ranks 1 to 3 each use one fixed sprite. A rank of zero or below also takes this
            // branch but sets no icon.
            if (_info.nRankLevel <= 3)
            {
                ToolsForUI.FastSetActive(RankLevelSprite, true);
                ToolsForUI.FastSetActive(RankLevel, false);

                if (_info.nRankLevel == 1)
                {
                    SetIcon(RankLevelSprite, 91204327, null);
                }
                else if (_info.nRankLevel == 2)
                {
                    SetIcon(RankLevelSprite, 91204328, null);
                }
                else if (_info.nRankLevel == 3)
                {
                    SetIcon(RankLevelSprite, 91204329, null);
                }
            }
            else
            {
                ToolsForUI.FastSetActive(RankLevelSprite, false);
                ToolsForUI.FastSetActive(RankLevel, true);

                if (RankLevel != null)
                {
                    RankLevel.text = _info.nRankLevel.ToString();
                }
            }

            // The head icon is left unchanged when the career has no role data.
            if (AData<RoleBase>.Dict.ContainsKey(_info.Carrer)) {
                RoleBase clsRoleBase = null;
                if (AData<RoleBase>.Dict.TryGetValue(_info.Carrer, out clsRoleBase)) {
                    SetIcon(HeadIcon, clsRoleBase.GetHeadIconBySex((E_Sex)_info.Sex), null);
                }
            }

            if (RankName != null)
            {
                RankName.text = _info.sName;
            }

            if (UnionName != null)
            {
                UnionName.text = _info.UnionName;
            }

            if (RankScore != null)
            {
                RankScore.text = _info.RankValue.ToString();

                // For type 101 with a peak level above zero, the raw value is replaced by
                // formatted text. For example, peakLevel 5 shows the formatted string, while
                // peakLevel 0 keeps RankValue.
                if (_RankType == 101 && _info.peakLevel > 0) {
                    RankScore.text = CTools.GetTextByStrID(90094665, _info.peakLevel);
                }
            }
        }
    }
}
