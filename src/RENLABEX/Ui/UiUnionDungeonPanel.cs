/*
 * Holds three list-row panels for the union dungeon. UiUnionDungeonPanel shows one dungeon grade:
 * SetData queries LogicDungeon for the grade's clearance, open and received flags and caches them,
 * then draws the name, level, background, toggle, next-open marker, lock overlays and red point.
 * Init subscribes it to three events: the grade-model change, the toggle sync and the red point.
 * Each handler re-checks part of the view against the cached grade, and Release removes the same
 * three. Init must run before SetData and Release, because both rely on the m_uiLogic that Init
 * sets. UiUnionDungeonRankPanel fills a ranking row, and UiUnionDungeonRewardPanel fills a daily
 * reward row from the item table.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
namespace RENLABEX.Ui
{
    public class UiUnionDungeonPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("阶级")]
        private UILabel UnionDungeonLv;


        [SerializeField]
        [HeaderAttribute("下次开启")]
        private UILabel NextOpen;


        [SerializeField]
        [HeaderAttribute("等级")]
        private UILabel DungeonLevel;


        [SerializeField]
        [HeaderAttribute("已通关")]
        private GameObject Clearance;


        [SerializeField]
        [HeaderAttribute("未开启总挂点")]
        private GameObject NoOpenRoot;


        [SerializeField]
        [HeaderAttribute("公会开启说明")]
        private UILabel DungeonLock;


        [SerializeField]
        [HeaderAttribute("点击按钮")]
        private UIToggle ToggleButton;




        [SerializeField]
        [HeaderAttribute("需要会长解锁说明")]
        private UILabel UnlockDescription;


        [SerializeField]
        [HeaderAttribute("背景图")]
        private UITexture BG;

        /// <summary>
        /// Set in Init with an as-cast; SetData skips all drawing while it is null.
        /// </summary>
        private UiUnionDungeonLogic m_uiLogic;


        /// <summary>
        /// The grade this entry shows; every event handler compares its iId with ids held by the
        /// dungeon logic.
        /// </summary>
        private WorlddungeonGradeData m_aWorlddungeonGradeData;


        /// <summary>
        /// Looked up once among the children in Init; every use is null-checked, so a row without a
        /// red point still works.
        /// </summary>
        private UiCommonRedPointPanel m_aRedPointPanel;



        /// <summary>
        /// Together with isReceive, this drives the red point, which is lit only when the grade is
        /// cleared and its reward not yet received. For example, cleared with nothing received
        /// turns it on, and cleared with the reward received turns it off.
        /// </summary>
        private bool isClearance;
        /// <summary>
        /// 是否解锁
        /// </summary>
        private bool isLock;
        /// <summary>
        /// 是否领取
        /// </summary>
        private bool isReceive;



        public override void Init()
        {
            // The logic is captured before base Init runs, so the rest of Init can reach
            // LogicDungeon through it.
            this.m_uiLogic = (this.UiLogic as UiUnionDungeonLogic);
            base.Init();

            if (this.ToggleButton != null)
            {
                UIEventListener.Get(ToggleButton.gameObject).onClick = this.ToggleButtonDown;
            }

            // The red point starts hidden until SetData or DungeonRedPoint works out its real
            // state.
            if (this.m_aRedPointPanel == null)
            {
                this.m_aRedPointPanel = base.gameObject.GetComponentInChildren<UiCommonRedPointPanel>();

                if (this.m_aRedPointPanel != null)
                {
                    this.m_aRedPointPanel.RedPointStateChange(false);
                }
            }
             // Each of the three subscriptions is removed before it is added, so a repeated Init
             // still leaves one handler per event.
             m_uiLogic.MoudlePlay.LogicDungeon.EventChangeDungeonGardeModel -= this.ChangeDungeonGardeModel;
            m_uiLogic.MoudlePlay.LogicDungeon.EventChangeDungeonGardeModel += this.ChangeDungeonGardeModel;


            m_uiLogic.EventSetToogle -= this.SetToogle;
            m_uiLogic.EventSetToogle += this.SetToogle;

            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint -= this.DungeonRedPoint;
            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint += this.DungeonRedPoint;
        }

        /// <summary>
        /// Re-queries all three flags for the cached grade on every red-point event. It reads iId
        /// directly, so SetData must have stored a grade before this event fires.
        /// </summary>
        private void DungeonRedPoint()
        {
            isClearance = this.m_uiLogic.MoudlePlay.LogicDungeon.isClearance(this.m_aWorlddungeonGradeData.iId);
            isLock = this.m_uiLogic.MoudlePlay.LogicDungeon.isLock(this.m_aWorlddungeonGradeData.iId);
            isReceive = this.m_uiLogic.MoudlePlay.LogicDungeon.isReceive(this.m_aWorlddungeonGradeData.iId);

            if (this.m_aRedPointPanel != null)
            {
                this.m_aRedPointPanel.RedPointStateChange(isClearance && !isReceive);
            }
        }


        /// <summary>
        /// Turns the toggle on only for the entry whose grade matches the logic's selected grade
        /// and off for all others. If either grade is missing, the toggle is left as it was. One
        /// raise of EventSetToogle therefore brings every subscribed entry into line with a single
        /// selection.
        /// </summary>
        private void SetToogle()
        {
            if (this.m_uiLogic.m_aWorlddungeonGradeData != null && this.m_aWorlddungeonGradeData != null)
            {
                if (this.m_uiLogic.m_aWorlddungeonGradeData.iId == this.m_aWorlddungeonGradeData.iId)
                {
                    if (this.ToggleButton != null)
                    {
                        this.ToggleButton.Set(true);
                    }
                }
                else
                {
                    if (this.ToggleButton != null)
                    {
                        this.ToggleButton.Set(false);
                    }
                }
            }

        }


        /// <summary>
        /// Shows the next-open label only on the entry whose iId equals m_nNextOpenModelId; an
        /// entry with no grade stays as it was.
        /// </summary>
        private void ChangeDungeonGardeModel()
        {
            if (this.m_aWorlddungeonGradeData != null)
            {
                if (this.m_aWorlddungeonGradeData.iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId)
                {
                    if (this.NextOpen != null)
                    {
                        this.NextOpen.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (this.NextOpen != null)
                    {
                        this.NextOpen.gameObject.SetActive(false);
                    }
                }

            }
        }

        /// <summary>
        /// The code treats isLock true as the open state. Open entries pass their grade to
        /// EventRefilshDungeonGradeData, while closed entries only show a notice. Either way,
        /// EventSetToogle is raised afterwards, so each toggle ends up matching the logic's
        /// m_aWorlddungeonGradeData, whatever the click did to it.
        /// </summary>
        private void ToggleButtonDown(GameObject go)
        {
            if (this.isLock)
            {
                if (this.m_uiLogic != null  && this.m_uiLogic.EventRefilshDungeonGradeData != null)
                {
                    if (this.m_aWorlddungeonGradeData != null)
                    {
                        this.m_uiLogic.EventRefilshDungeonGradeData(this.m_aWorlddungeonGradeData);
                    }

                }
            }
            else
            {
                m_uiLogic.MoudlePlay.ShowNotice(90161013, 0);
            }

            if (m_uiLogic.EventSetToogle != null)
            {
                m_uiLogic.EventSetToogle();
            }
        }





        /// <summary>
        /// A null grade is stored but draws nothing. Later event handlers then find no grade, and
        /// DungeonRedPoint reads its iId.
        /// </summary>
        public void SetData(WorlddungeonGradeData aWorlddungeonGradeData )
        {
            this.m_aWorlddungeonGradeData = aWorlddungeonGradeData;
            if (this.m_aWorlddungeonGradeData != null && this.m_uiLogic != null)
            {
                this.isClearance = this.m_uiLogic.MoudlePlay.LogicDungeon.isClearance(aWorlddungeonGradeData.iId);
                this.isLock = this.m_uiLogic.MoudlePlay.LogicDungeon.isLock(aWorlddungeonGradeData.iId);
                this.isReceive = this.m_uiLogic.MoudlePlay.LogicDungeon.isReceive(aWorlddungeonGradeData.iId);

                if (this.m_aRedPointPanel != null)
                {
                    this.m_aRedPointPanel.RedPointStateChange(isClearance && !isReceive);
                }

                // The initial toggle follows the next-open grade, not the logic's selection; later
                // SetToogle events switch it to follow the selection.
                if (this.m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId == aWorlddungeonGradeData.iId)
                {
                    if (this.ToggleButton != null)
                    {
                        this.ToggleButton.Set(true);
                    }
                  
                }
                else
                {

                    if (this.ToggleButton != null)
                    {
                        this.ToggleButton.Set(false);
                    }
                }



                if (this.BG != null)
                {
                    this.SetTexture(BG, aWorlddungeonGradeData.pic_id, false);
                }

                if (this.UnionDungeonLv != null)
                {
                    this.UnionDungeonLv.text = CTools.GetTextByStrID( aWorlddungeonGradeData.name);
                }


                if (aWorlddungeonGradeData.iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNextOpenModelId)
                {
                    if (this.NextOpen != null)
                    {
                        this.NextOpen.gameObject.SetActive(true);
                    }
                }
                else
                {
                    if (this.NextOpen != null)
                    {
                        this.NextOpen.gameObject.SetActive(false);
                    }
                }


                // Levels above 60 use a different text id and an offset value. Level 75 passes
                // "15" to text 90161024, while level 60 passes "60" to text 90161023.
                if (this.DungeonLevel != null)
                {
                    if (aWorlddungeonGradeData.recommend_level > 60)
                    {
                        this.DungeonLevel.text = CTools.GetTextByStrID(90161024, (aWorlddungeonGradeData.recommend_level - 60).ToString());
                    }
                    else
                    {
                        this.DungeonLevel.text = CTools.GetTextByStrID(90161023, aWorlddungeonGradeData.recommend_level.ToString());
                    }
                }


                // The not-open overlay is hidden when isLock is true and shown otherwise, the same
                // condition ToggleButtonDown uses to accept a click.
                if (isLock)
                {
                    if (this.NoOpenRoot != null)
                    {
                        NoOpenRoot.SetActive(false);
                    }
                }
                else
                {
                    if (this.NoOpenRoot != null)
                    {
                        NoOpenRoot.SetActive(true);
                    }
                }


                if (this.UnlockDescription != null)
                {
                    // The unlock description appears on only one entry, the one whose iId equals
                    // m_nNeedOpendModelId.
                    if (aWorlddungeonGradeData.iId == m_uiLogic.MoudlePlay.LogicDungeon.m_nNeedOpendModelId)
                    {
                        this.UnlockDescription.gameObject.SetActive(true);
                        this.UnlockDescription.text = CTools.GetTextByStrID(90161235);
                    }
                    else
                    {
                        this.UnlockDescription.gameObject.SetActive(false);
                    }
                }


                if (this.Clearance != null)
                {
                    this.Clearance.SetActive(isClearance);
                }




                if (this.DungeonLock != null)
                {
                    // The required union level is always written, and the label is then hidden or
                    // shown below.
                    this.DungeonLock.text = CTools.GetTextByStrID(90161002, aWorlddungeonGradeData.union_level.ToString());

                    // The label is hidden only when the player is in a union whose level reaches
                    // union_level. With union_level 5, a union at level 5 hides it, a union at
                    // level 4 shows it, and having no union shows it.
                    if (this.m_uiLogic.MoudlePlay.LogicUnion != null && this.m_uiLogic.MoudlePlay.LogicUnion.InUnion() && m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo != null && m_uiLogic.MoudlePlay.LogicUnion.playerUnionInfo.UnionLvl >= aWorlddungeonGradeData.union_level)
                    {
                        this.DungeonLock.gameObject.SetActive(false);
                    }
                    else
                    {
                        this.DungeonLock.gameObject.SetActive(true);
                    }
                }

            }
        }


        /// <summary>
        /// Removes exactly the three handlers that Init added; this needs the m_uiLogic that Init
        /// set.
        /// </summary>
        public override void Release()
        {
            m_uiLogic.MoudlePlay.LogicDungeon.EventChangeDungeonGardeModel -= this.ChangeDungeonGardeModel;
            m_uiLogic.MoudlePlay.LogicDungeon.EventDungeonRedPoint -= this.DungeonRedPoint;
            m_uiLogic.EventSetToogle -= this.SetToogle;
            base.Release();
        }
    }

    /// <summary>
    /// 层级排行
    /// </summary>
    public class UiUnionDungeonRankPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("排名")]
        public UILabel m_uiRank;


        [SerializeField]
        [HeaderAttribute("前三")]
        public UISprite m_uiRankQianSan;


        [SerializeField]
        [HeaderAttribute("名字")]
        public UILabel m_uiName;

        [SerializeField]
        [HeaderAttribute("得分")]
        public UILabel m_uiScore;

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// A null entry draws a row for the local player: rank 0, score 0, the player's own role
        /// name and no medal sprite.
        /// </summary>
        public void SetData(UnionDungeonFoundInfo unionDungeonFoundInfo)
        {
            if (unionDungeonFoundInfo == null)
            {
                if (m_uiRank != null)
                {
                    m_uiRank.text = "0";
                }

                if (m_uiName != null)
                {
                    m_uiName.text = CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName;
                }

                if (m_uiScore != null)
                {
                    m_uiScore.text = "0";
                }

                if (this.m_uiRankQianSan != null)
                {
                    this.m_uiRankQianSan.gameObject.SetActive(false);
                }
            }
            else
            {
                if (m_uiRank != null)
                {
                    m_uiRank.text = unionDungeonFoundInfo.m_Rank.ToString();
                }

                if (m_uiName != null)
                {
                    m_uiName.text = unionDungeonFoundInfo.m_roleName;
                }

                if (m_uiScore != null)
                {
                    m_uiScore.text = unionDungeonFoundInfo.m_value.ToString();
                }

                if (this.m_uiRankQianSan != null)
                {
                    // The medal is hidden first, then shown with a separate icon only for ranks 1,
                    // 2 and 3; every other rank leaves it hidden.
                    this.m_uiRankQianSan.gameObject.SetActive(false);
                    if (unionDungeonFoundInfo.m_Rank == 1)
                    {
                        this.m_uiRankQianSan.gameObject.SetActive(true);
                        this.SetIcon(this.m_uiRankQianSan, 91202309, null, false);
                    }
                    else if (unionDungeonFoundInfo.m_Rank == 2)
                    {
                        this.m_uiRankQianSan.gameObject.SetActive(true);
                        this.SetIcon(this.m_uiRankQianSan, 91202310, null, false);
                    }
                    else if (unionDungeonFoundInfo.m_Rank == 3)
                    {
                        this.m_uiRankQianSan.gameObject.SetActive(true);
                        this.SetIcon(this.m_uiRankQianSan, 91202311, null, false);
                    }
                }

            }
        }
    }

    /// <summary>
    /// 每日奖励
    /// </summary>
    public class UiUnionDungeonRewardPanel : NGUIPanelBase
    {
        [SerializeField]
        [HeaderAttribute("图标")]
        public UISprite m_uiIcon;

        [SerializeField]
        [HeaderAttribute("得分")]
        public UILabel m_uiScore;

        public override void Init()
        {
            base.Init();
        }


        public override void Release()
        {


            base.Release();
        }

        /// <summary>
        /// 设置每日奖励数据
        /// </summary>
        /// <param name="unionRewardInfo"></param>
        public void SetData(UnionRewardInfo unionRewardInfo)
        {
            // A null reward returns at once and leaves the icon and score as they were.
            if (unionRewardInfo == null)
            {
                return;
            }
            ItemBaseData item = null;
            // When the item id is absent from ItemBaseData.Dict, neither the icon nor the score is
            // changed, so the row keeps whatever it showed before.
            if (ItemBaseData.Dict.ContainsKey(unionRewardInfo.m_itemID))
            {
                item = ItemBaseData.Dict[unionRewardInfo.m_itemID];

                if (m_uiIcon != null)
                {
                    // The icon comes from the item table entry, not from the reward info itself.
                    this.SetIcon(this.m_uiIcon, item.icon, null, false);
                }

                if (m_uiScore != null)
                {
                    m_uiScore.text =unionRewardInfo.m_value.ToString();
                }
            }

        }

    }
}
