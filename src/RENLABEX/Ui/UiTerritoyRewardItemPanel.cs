/*
 * Shows one territory reward item with a lock state. The item icon comes from the base SetupData.
 * When a required number is set and not yet reached, a description, the required number and a lock
 * icon are shown.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiTerritoyRewardItemPanel : UiCommonSmallItemPanel
    {
        #region 属性

        #region 界面挂点

        [SerializeField]
        [Header("说明文字")]
        public UILabel m_uiDesLabel;

        [SerializeField]
        [Header("当前数值")]
        public UILabel m_uiNumLabel;

        [SerializeField]
        [Header("锁Icon")]
        public GameObject m_uiLock;

        #endregion

        #endregion

        #region 方法

        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            base.Release();
        }

        public void SetLockData(TerritoryRewardItem data,int currentNum)
        {
            SetupData(data.aItem.nItemDataID);

            // A required number of 0 never locks. Example: with nNum 5, currentNum 3 is locked and
            // currentNum 5 is unlocked, because 5 > 5 is false.
            bool isLock = data.nNum != 0 && data.nNum > currentNum;

            CommonDesigner.SetObjectVisable(m_uiDesLabel,isLock);
            
            CommonDesigner.SetObjectVisable(m_uiNumLabel,isLock);
            
            CommonDesigner.SetObjectVisable(m_uiLock, isLock);

            // When unlocked the labels are only hidden, so their old text stays until the next
            // locked setup.
            if (isLock)
            {
                if (m_uiNumLabel != null)
                {
                    m_uiNumLabel.text = CTools.GetTextByStrID(90162363, data.nNum);
                }

                if (m_uiDesLabel != null)
                {
                    m_uiDesLabel.text = CTools.GetTextByStrID(90162362);
                }
            }
        }
        #endregion
    }
}
