/*
 * Holds the data for one soul feather part's upgrade panel. MakeModel reads the part and derives
 * the next-level condition, whether it is met, current and next-level attributes and the upgrade
 * cost as item needs, then raises the change notification. QianghuaNotify signals a successful
 * upgrade with custom code 0.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;

namespace RENLABEX.Ui
{
	public class WingSoulFeatherPartModel : DataModel
    {
		// 部件数据。
		public CSoulFeatherPartInfo aPartInfo;

		// 升级消耗道具列表。
		public ItemNeed[] arrCost;

        // 升级条件是否满足。
        public bool bIsCondition;

        // 下个阶段升级条件
        public IdAndIntValue aCondition;

        // 属性A。
        public List<IdAndIntValue> ltCurProps;

        // 属性B。
        public List<IdAndIntValue> ltNextLvProps;

        public void MakeModel(CSoulFeatherPartInfo aInfo)
		{
            aPartInfo = aInfo;
			// A null part stores null and returns without notifying. The other fields keep their
			// values from the last build.
			if (aPartInfo == null)
			{
				return;
			}
            aCondition = aPartInfo.GetNextLevelCondition();
            bIsCondition = aPartInfo.IsConditionSatisfy();

            // 当前属性。
            ltCurProps = aPartInfo.GetLevelProps(aPartInfo.nLevel);

            // 下一等级属性。
            if (aPartInfo.IsLevelMax)
            {
                // At max level the next-level list is the same list as the current one, so the
                // view shows no change.
                ltNextLvProps = ltCurProps;
            }
            else
            {
                ltNextLvProps = aPartInfo.GetLevelProps(aPartInfo.nLevel + 1);
            }

			// 强化消耗。
			List<IdAndIntValue> ltCosts = aPartInfo.GetNextLevelCost();
			// Each (item id, count) pair becomes an ItemNeed in the same order. A null cost list
			// leaves arrCost null.
			if (ltCosts != null)
			{
				arrCost = new ItemNeed[ltCosts.Count];
				for (int i = 0; i < ltCosts.Count; i++)
				{
					arrCost[i] = new ItemNeed(ltCosts[i].nID, ltCosts[i].nValue);
				}
			}
			else
			{
				arrCost = null;
			}

            ChangeNotify();
        }

        public void QianghuaNotify()
        {
            CustomNotify(0);
        }

        
    }

}
