/*
 * Holds the data the soul feather window shows. MakeModel reads a soul feather record and derives
 * activation eligibility, strengthen cost and level, the max-level flag, awaken cost and the two
 * attribute lists. It then raises the change notification. When asked, it keeps the previous
 * strengthen attributes so the view can compare before and after. SetUiStateStrengthenOrAwaken
 * switches between the two panels and drops that comparison.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
    public class WingSoulFeatherModel : DataModel
    {
        #region 引用数据

        // 羽翼详细数据。
        public CSoulFeatherInfo aSoulFeatherInfo;

        // 当前等级。
        public int nCurLevel;

        // 等级天赋属性。
        public List<IdAndIntValue> ltMainProps;

        // 强化属性。
        public List<IdAndIntValue> ltStrengthenProps;

        // 强化前属性。
        public List<IdAndIntValue> ltStrengthenPropsOld;

        // 可否突破。
        public bool bIsCanActivate;

        // 当前界面显示状态。
        public E_StrengthenOrAwaken eUiState;

        // 强化消耗道具列表
        public ItemNeed[] arrStrengthenCost;

        // 突破消耗道具列表
        public ItemNeed[] arrAwakenCost;

        // 强化是否满级。
        public bool bIsMaxStrengthenLv;

        #endregion

        #region Make

        /// <summary>
        /// The record must not be null, and its strengthen data is read without a check.
        /// bGenarateUpgrade keeps the earlier strengthen attributes as the old set.
        /// </summary>
        public void MakeModel(CSoulFeatherInfo aInfo, bool bGenarateUpgrade)
        {
            aSoulFeatherInfo = aInfo;

            // 可否激活。
            bIsCanActivate = !aSoulFeatherInfo.bActivateState;
            // The feather can be activated only if it is not yet activated and every part is at
            // max level. An empty or null part list leaves it activatable.
            if (bIsCanActivate && aSoulFeatherInfo.ltParts != null)
            {
                for (int i = 0; i < aSoulFeatherInfo.ltParts.Count; i++)
                {
                    if (!aSoulFeatherInfo.ltParts[i].IsLevelMax)
                    {
                        bIsCanActivate = false;
                        break;
                    }
                }
            }

            // 强化信息
            arrStrengthenCost = aSoulFeatherInfo.StrengthenData.fortified_consume;
            nCurLevel = aSoulFeatherInfo.StrengthenData.hz_level;
            // A null strengthen cost is read as the top strengthen level.
            bIsMaxStrengthenLv = (arrStrengthenCost == null);

            // 强化前部件属性。
            if (bGenarateUpgrade)
            {
                // This must run before ltStrengthenProps is reassigned below, or old and new would
                // be the same list. On a first build it is null.
                ltStrengthenPropsOld = ltStrengthenProps;
            }
            else
            {
                ltStrengthenPropsOld = null;
            }

            // 强化属性
            ltStrengthenProps = aSoulFeatherInfo.GetStrengthenProperties();

            // 突破信息
            WingsSoulFeatherAwakenData aAwakenData = null;
            AData<WingsSoulFeatherAwakenData>.Dict.TryGetValue(aSoulFeatherInfo.GetNextAwakenId(), out aAwakenData);
            // The awaken cost is shown only when a next awaken row exists and the current level
            // meets its level requirement; otherwise it is null.
            if (aAwakenData != null && nCurLevel >= aAwakenData.hz_level_condition)
            {
                arrAwakenCost = aAwakenData.consume_materials;
            }
            else
            {
                arrAwakenCost = null;
            }

            // 等级属性
            ltMainProps = aSoulFeatherInfo.GetPartsProperties();

            // Raised after every field is set, so listeners never see a half-built model.
            ChangeNotify();
        }

        // 设置当前Ui状态，强化or突破。
        public void SetUiStateStrengthenOrAwaken(E_StrengthenOrAwaken state)
        {
            eUiState = state;
            // Switching panels drops the before-and-after comparison.
            ltStrengthenPropsOld = null;
        }

        // 强化成功。
        public void QianghuaNotify()
        {
            // A custom notification with code 0 marks a successful strengthen, separate from the
            // full change notification.
            CustomNotify(0);
        }

        #endregion

        #region 基本结构

        public enum E_StrengthenOrAwaken
        {
            Strengthen,
            Awaken,
        }

        #endregion
    }
}
