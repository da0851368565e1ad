/*
 * One floor entry in a tower list. Init stores the tower id and logic and sets the team flag and
 * recommend marker. It then looks the id up in DemonTowerData to fill the icon, level and
 * background, and looks up WorldData for the name. The selected state shows both the highlight and
 * the enter button. Clicks do nothing themselves: they raise OnCliekEnterEvt with the tower id, or
 * OnSelectEvt with this panel. Release clears the id, both delegates and the logic.
 */
using UnityEngine;

using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiFloorModel : NGUIPanelBase
    {
        public delegate void DelegateCliekEnter(int _DemonTowerId);
        public delegate void DelegateClienPanel(UiFloorModel _Obj);

        /// <summary>
        /// Owners assign these handlers; OnCliekEnter passes m_nDemonTowerId and OnClickBackground
        /// passes this panel.
        /// </summary>
        public DelegateCliekEnter   OnCliekEnterEvt = null;
        public DelegateClienPanel   OnSelectEvt = null;

        [SerializeField, Header("本层展示怪物头像")]
        private UITexture   icon;
        [SerializeField, Header("本层名字")]
        private UILabel     floorName;
        [SerializeField, Header("本层推荐等级")]
        private UILabel     levelTxt;
        [SerializeField, Header("推荐角标")]
        private UISprite    recommend;
        [SerializeField, Header("进入按钮")]
        private UIButton    enterBtn;
        [SerializeField, Header("队伍标记")]
        private RenlabexUISprite flag;
        [SerializeField, Header("底板")]
        private UITexture   background;
        [SerializeField, Header("选中效果")]
        private GameObject  selectEffect;

        private UiDemonTowerLogic   m_Logic;

        /// <summary>
        /// -1 marks a panel with no tower, both before Init and after Release.
        /// </summary>
        public int  m_nDemonTowerId = -1;

        public void         Init(int _DemonTowerId, UiDemonTowerLogic _Logic, bool _TeamFlag, bool _Recommend)
        {
            UiLogic = _Logic;
            m_Logic = _Logic;
            m_nDemonTowerId = _DemonTowerId;
            SetTeamFlag(_TeamFlag);
            Setrecommend(_Recommend);
            DemonTowerData messData;
            // If the id is missing from DemonTowerData, icon, level, background and name stay as
            // they were, and only the flag and recommend marker are updated.
            if (AData<DemonTowerData>.Dict.TryGetValue(m_nDemonTowerId, out messData))
            {
                SetMonsterIcon(messData.monster_icon);
                SetLevel(messData.world_level);
                SetBackground(messData.background_image);
                WorldData worldData;
                // The name is set only when the tower's world_id is also found in WorldData.
                if (AData<WorldData>.Dict.TryGetValue(messData.world_id, out worldData))
                {
                    SetName(worldData.name_id);
                }
            }
        }

        //怪物头像
        public void     SetMonsterIcon(int _IconId)
        {
            if (icon != null)
            {
                SetTexture(icon, _IconId);
            }
        }
        //底板
        public void     SetBackground(int _TextureId)
        {
            if (background != null)
            {
                SetTexture(background, _TextureId);
            }
        }
        //名字
        public void     SetName(int _NameId)
        {
            // A missing text id leaves the label's current text.
            TxtData _data;
            if (floorName != null && AData<TxtData>.Dict.TryGetValue(_NameId, out _data))
            {
                floorName.text = _data.Txt;
            }
        }
        //等级
        public void     SetLevel(int _Level)
        {
            if (levelTxt != null)
            {
                // Levels above 1000000 use text 90098105 with the offset removed: 1000050 is shown
                // through it as "50", while 50 uses text 90090562 unchanged.
                if (_Level > 1000000)
                {
                    levelTxt.text = CTools.GetTextByStrID(90098105, (_Level - 1000000).ToString());
                }
                else
                {
                    levelTxt.text = CTools.GetTextByStrID(90090562, _Level.ToString());
                }
            }
        }
        //队伍标记
        public void     SetTeamFlag(bool _Flag)
        {
            if (flag != null)
            {
                flag.gameObject.SetActive(_Flag);
            }
        }
        //选中
        public void     SetSelect(bool _Select, Transform _Obj)
        {
            // The same flag toggles the highlight and the enter button, so only a selected floor
            // offers entry; _Obj is not used.
            if (selectEffect != null)
            {
                selectEffect.gameObject.SetActive(_Select);
            }
            if (enterBtn != null)
            {
                enterBtn.gameObject.SetActive(_Select);
            }
            
        }
        //推荐
        private void     Setrecommend(bool _SHow)
        {
            if (recommend != null)
            {
                recommend.gameObject.SetActive(_SHow);
            }
        }

        public override void Release()
        {
            base.Release();

            // Clearing the id and handlers here means later clicks invoke nothing, and the
            // previous logic is no longer referenced.
            m_nDemonTowerId = -1;
            this.OnCliekEnterEvt = null;
            this.OnSelectEvt = null;
            m_Logic = null;
        }

        //点击进入
        [BomberUiMethodEditor]
        public void OnCliekEnter()
        {
            // The id passed is the one stored by Init, or -1 after Release.
            if (this.OnCliekEnterEvt != null)
            {
                this.OnCliekEnterEvt(m_nDemonTowerId);
            }
        }
        //点击选中
        [BomberUiMethodEditor]
        public void OnClickBackground()
        {
            // The panel passes itself, so the handler can call SetSelect on it.
            if (this.OnSelectEvt != null)
            {
                this.OnSelectEvt(this);
            }
        }
    }
}
