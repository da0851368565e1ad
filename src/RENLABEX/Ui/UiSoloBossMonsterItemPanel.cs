/*
 * Renders one cell of the solo boss list and keeps it in step with the solo boss logic reached
 * through CGameMaster.Instance. SetData stores the boss id, fills the icon and name from config
 * records, picks which of the hp, countdown and seal widgets show from the boss status, and
 * finally applies the selection highlight. Init subscribes to selection and unseal events and the
 * collider click; Release unsubscribes, stops the countdown and clears the id. A dead boss with a
 * positive refresh time starts a one-second repeating timer keyed on m_refreshTimeObj that
 * rewrites the countdown label until the time has passed.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Engine;
    using RENLABEX.Game;
    using RENLABEX.Data;

    public class UiSoloBossMonsterItemPanel : NGUIDesignerBase
    {
        [SerializeField, Header("点击")]
        private GameObject m_uiCollider;
        [SerializeField, Header("选择obj")]
        private GameObject m_uiSelectObj;
        [SerializeField,Header("怪物Icon")]
        private UISprite m_uiMonsterIcon;
        [SerializeField, Header("封印obj")]
        private GameObject m_uiSealObj;
        [SerializeField, Header("怪物名字")]
        private UILabel m_uiMonsterName;
        [SerializeField, Header("刷新时间")]
        private UILabel m_uiMonsterCDLabel;
        [SerializeField, Header("剩余血量")]
        private UILabel m_uiMonsterHpValue;

        /// <summary>
        /// Each event handler compares this id with the event's id, so only the matching cell
        /// reacts.
        /// </summary>
        public int curBossId;
        /// <summary>
        /// Refresh moment in the units of CurServerTime times 1000, as compared in RefreshTimeDown.
        /// </summary>
        long remainTime;
        /// <summary>
        /// The same per-cell object is passed to TimeCallBack to start and to stop the countdown.
        /// </summary>
        object m_refreshTimeObj = new object();

        public override void Init()
        {
            ToolsForUI.AddClickEvent(m_uiCollider, OnClickCollider);
            CGameMaster.Instance.MoudlePlay.LogicSoloBoss.EventChangeSelect += OnChangeSelect;
            CGameMaster.Instance.MoudlePlay.LogicSoloBoss.EventUnSealSuccess += OnUnSealSuccess;
            base.Init();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
        }


        public override void Release()
        {
            remainTime = 0;
            curBossId = 0;
            CGameMaster.Instance.MoudlePlay.LogicSoloBoss.EventChangeSelect -= OnChangeSelect;
            CGameMaster.Instance.MoudlePlay.LogicSoloBoss.EventUnSealSuccess -= OnUnSealSuccess;
            // Stops the countdown so a released cell no longer writes its label.
            TimeCallBack.StopAllSelf(m_refreshTimeObj);
            base.Release();
        }

        public void SetData(CSoloBossInfo bossInfo)
        {
            curBossId = bossInfo.bossId;

            string textBossName = string.Empty;

            // A boss id with no config record leaves the icon and name as they were.
            SoloBossData bossData = CGameMaster.Instance.MoudlePlay.LogicSoloBoss.GetDataById(curBossId);
            if (bossData != null)
            {
                //怪物Icon
                if (m_uiMonsterIcon != null)
                {
                    SetIcon(m_uiMonsterIcon, bossData.boss_icon, null, false);
                }
                //怪物名字
                if (m_uiMonsterName != null)
                {
                    MonsterData monsterData = CGameMaster.Instance.MoudlePlay.LogicSoloBoss.GetMonsterDataByMonsterId(bossData.boss_id);
                    if (monsterData != null)
                    {
                        m_uiMonsterName.text = CTools.GetTextByStrID(monsterData.name_id);
                        textBossName = CTools.GetTextByStrID(monsterData.name_id);
                    }
                }
            }

            
            if (m_uiMonsterHpValue != null && bossInfo != null)
            {
                switch (bossInfo.eSoloBossMonsterStatus)
                {
                    //倒计时中
                    case ESoloBossMonsterStatus.Waitting:
                        {
                            //血量
                            int nHpValue = (int)(bossInfo.hp * 100);
                            // Example: hp 0.456 gives 45.6, truncated by the cast to 45 and shown
                            // as "45%".
                            string strHpValue = nHpValue.ToString()+"%";
                            CommonDesigner.SetObjectVisable(m_uiMonsterHpValue, true);
                            CommonDesigner.SetObjectVisable(m_uiMonsterCDLabel, false);
                            m_uiMonsterHpValue.text = CTools.GetTextByStrID(90201161, strHpValue);
                            //封印
                            CommonDesigner.SetObjectVisable(m_uiSealObj, false);
                            break;
                        }

                    //死亡中
                    case ESoloBossMonsterStatus.Die:
                        {
                            //倒计时
                            //剩余时间
                            CommonDesigner.SetObjectVisable(m_uiSealObj, false);
                            CommonDesigner.SetObjectVisable(m_uiMonsterHpValue, false);
                            CommonDesigner.SetObjectVisable(m_uiMonsterCDLabel, true);
                            // Only a positive refresh time starts the countdown; 0 or less shows
                            // the fixed text 90201165.
                            if (bossInfo.lastRereshTime > 0)
                            {
                                remainTime = bossInfo.lastRereshTime;
                                // Drawn once immediately so the label is correct before the first
                                // one-second tick.
                                RefreshTimeDown(null);
                                TimeCallBack.BeginForNormalCallBack(m_refreshTimeObj, 1f, RefreshTimeDown, TimeCallBack.E_Style.E_Style_Repeat);
                            }
                            else if (m_uiMonsterCDLabel != null)
                            {
                                m_uiMonsterCDLabel.text = CTools.GetTextByStrID(90201165);
                            }
                            break;
                        }

                    //封印中
                    case ESoloBossMonsterStatus.Seal:
                        {
                            //血量
                            CommonDesigner.SetObjectVisable(m_uiSealObj, true);
                            CommonDesigner.SetObjectVisable(m_uiMonsterHpValue, true);
                            CommonDesigner.SetObjectVisable(m_uiMonsterCDLabel, false);
                            m_uiMonsterHpValue.text = CTools.GetTextByStrID(90201162);
                            break;
                        }

                    //解封
                    case ESoloBossMonsterStatus.Unseal:
                        {
                            //血量
                            CommonDesigner.SetObjectVisable(m_uiSealObj, true);
                            CommonDesigner.SetObjectVisable(m_uiMonsterHpValue, true);
                            CommonDesigner.SetObjectVisable(m_uiMonsterCDLabel, false);

                            m_uiMonsterHpValue.text = CTools.GetTextByStrID(90201163);
                            break;
                        }
                }
            }

            // Reads the logic's selection at bind time, because a selection event may have fired
            // before this cell existed.
            int nSelectBossId = CGameMaster.Instance.MoudlePlay.LogicSoloBoss.CurSelectBossId;
            OnChangeSelect(nSelectBossId);
        }

        public void OnClickCollider(GameObject go)
        {
            // Clicking the cell that is already selected sends nothing to the logic.
            if(curBossId != CGameMaster.Instance.MoudlePlay.LogicSoloBoss.CurSelectBossId)
            {
                CGameMaster.Instance.MoudlePlay.LogicSoloBoss.ChangeSelect(curBossId);
            }
        }

        void RefreshTimeDown(object iTarget)
        {
            // Example: remainTime 1000090000 with server time 1000000 gives 90000, which
            // Get00_00TimeFormat turns into the label text.
            int nTime = (int)(remainTime - CGameMaster.Instance.CurServerTime*1000);
            // Once the refresh time has passed, the timer stops and the label shows 00:00; a
            // difference of exactly 0 takes the else branch and is formatted normally.
            if(nTime < 0)
            {
                nTime = 0;
                TimeCallBack.StopAllSelf(m_refreshTimeObj);
                if (m_uiMonsterCDLabel != null)
                {
                    m_uiMonsterCDLabel.text = CTools.GetTextByStrID(90201164, "00:00");
                }
            }
            else
            {
                if (m_uiMonsterCDLabel != null)
                {
                    m_uiMonsterCDLabel.text = CTools.GetTextByStrID(90201164, CTools.Get00_00TimeFormat(nTime));
                }
            }
        }

        void OnChangeSelect(int bossId)
        {
            if (m_uiSelectObj != null)
            {
                // Every cell hears the same event and compares its own id, so the highlight
                // follows the selected id.
                CTools.SetActive(m_uiSelectObj, curBossId == bossId);
            }
        }

        //解封成功
        void OnUnSealSuccess(int bossId)
        {
            // Only the cell for the unsealed boss updates: it rewrites the hp text and hides the
            // seal, leaving the other widgets as they were.
            if(bossId == curBossId)
            {
                CSoloBossInfo bossInfo = null;
                bossInfo = CGameMaster.Instance.MoudlePlay.LogicSoloBoss.GetCSoloBossInfoByBossId(bossId);
                if(bossInfo != null)
                {
                    if(m_uiMonsterHpValue != null)
                    {
                        int nHpValue = (int)(bossInfo.hp * 100);
                        string strHpValue = nHpValue.ToString() + "%";
                        m_uiMonsterHpValue.text = CTools.GetTextByStrID(90201161, strHpValue);
                        CTools.SetActive(m_uiSealObj, false);
                    }
                }
            }
        }
    }
}
