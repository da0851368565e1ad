/*
 * Draws one job-transfer tab. SetData looks up the transfer ID in RoletransferData, writes its
 * name into the selected and unselected labels, and shows the lock icon when the player's grade is
 * too low. A click reports the stored ID through EventClickToggle. RefreshToggleSelect lets the
 * owner mark only the matching tab as selected.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using System;
    using RENLABEX.Game;
    using RENLABEX.Data;
    using LiteExtra;

    public class UiChangeCareerItemPanel : NGUIPanelBase
    {

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("Toggle")]
        public UIToggle m_uiToggle;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("锁Icon")]
        public UISprite m_uiLock;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("选中Label")]
        public UILabel m_uiName1;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("未选中Label")]
        public UILabel m_uiName2;

        [UnityEngine.SerializeField]
        [UnityEngine.HeaderAttribute("特效")]
        public GameObject m_uiEffect;

        public Action<int> EventClickToggle;

        private int m_nTransCareerId;

        public override void Init()
        {
            base.Init();
            ToolsForUI.AddClickEvent(m_uiToggle, OnClickToogle);
        }

        public override void Release()
        {
            m_nTransCareerId = 0;
            // The callback is cleared so a reused panel doesn't report clicks to an old owner.
            EventClickToggle = null;
            base.Release();
        }

        public void SetData(int nTransCareerId)
        {
            //当前职业
            int iCareer = CGameMaster.Instance.MoudlePlay.RoleInfo.CurrTurnJobGrade;
            //开启经脉类型
            int iCurTransCareerId = CGameMaster.Instance.MoudlePlay.LogicRoleChangeCareer.CurTransCareerId;


            // The ID is stored even if the lookup below fails. In that case the labels and lock
            // stay as they were, but clicks still report this ID.
            m_nTransCareerId = nTransCareerId;

            RoletransferData mType = null;
            AData<RoletransferData>.Dict.TryGetValue(m_nTransCareerId, out mType);

            if (mType != null)
            {
                if (m_uiName1 != null)
                {
                    m_uiName1.text = CTools.GetTextByStrID(mType.transGradeNameId);
                }
                if (m_uiName2 != null)
                {
                    m_uiName2.text = CTools.GetTextByStrID(mType.transGradeNameId);
                }

                //锁
                int iNeedCareer = mType.transferGarde;
                bool isActiving = CGameMaster.Instance.MoudlePlay.LogicRoleChangeCareer.IsActivingMeridians;

                // A nonzero current transfer ID means a transfer is open. If no transfer is open,
                // only grades up to 1 are unlocked.
                if(iCurTransCareerId != 0)
                {
                    if(isActiving)
                    {
                        // While activating, a grade must not be above the current one. Example:
                        // current grade 2, required grade 3 gives 3 > 2, so the tab is locked.
                        CommonDesigner.SetObjectVisable(m_uiLock, iNeedCareer > iCareer);
                    }
                    else
                    {
                        // When not activating, the tab is unlocked up to one grade ahead. Example:
                        // current grade 2, required 3 gives 3 > 3, false, so it is unlocked;
                        // required 4 stays locked.
                        CommonDesigner.SetObjectVisable(m_uiLock, iNeedCareer > iCareer + 1);
                    }
                }
                else
                {
                    CommonDesigner.SetObjectVisable(m_uiLock, iNeedCareer > 1);
                }
            }
        }

        public void RefreshToggleSelect(int nTransCareerId)
        {
            if (m_uiToggle != null)
            {
                // Turns the toggle on only when the ID matches. Calling this on every tab with the
                // chosen ID leaves just one tab selected.
                m_uiToggle.Set(m_nTransCareerId == nTransCareerId);
            }
        }

        void OnClickToogle(GameObject go)
        {
            if (EventClickToggle != null)
            {
                EventClickToggle(m_nTransCareerId);
            }
        }
    }
}
