/*
 * Turns the server's trial-end message into result data and shows it in a full-screen result
 * window. TrialResultModel converts the message into a leave countdown, a wave count, a used time
 * and a sorted reward list. UiTrialResultLogic holds one model, which SetTrialResultModel sets
 * before Open and Close drops. GetPassGrade maps the current trial's progress to a grade through
 * the template's pass_grade thresholds.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using message;
using System.Collections.Generic;
using System;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 试炼结算数据模型
    /// </summary>
    public class TrialResultModel
    {
        /// <summary>
        /// Null when the model was built without a message.
        /// </summary>
        private List<ItemNeed> ltAwardItems;

        /// <summary>
        /// 试炼基础信息
        /// </summary>
        public TrialBaseData trialData { get; private set; }

        /// <summary>
        /// 奖励物品
        /// </summary>
        public List<ItemNeed> ArrAwardItems { get { return ltAwardItems; } }

        /// <summary>
        /// 参数
        /// </summary>
        public string param { get; private set; }

        /// <summary>
        /// 离开时间
        /// </summary>
        public int leaveTime { get; private set; }   //s

        /// <summary>
        /// 波数
        /// </summary>
        public int WaveCount { get; private set; }

        /// <summary>
        /// 用时
        /// </summary>
        public int UsedTime { get; private set; }  //s


        /// <summary>
        /// 结算模型
        /// </summary>
        public TrialResultModel(STrialEndMsg1157 msg, TrialBaseData trialData)
        {
            this.trialData = trialData;
            if (msg != null)
            {
                // leaveCountDown is multiplied by 1000 to compare it with the server time in ms,
                // and the gap is turned back into seconds and truncated toward zero. Example:
                // leaveCountDown 1000 with server time 995500 gives (1000000 - 995500) / 1000 =
                // 4.5, stored as 4; a moment already past gives a negative value.
                leaveTime = (int)((msg.leaveCountDown * 1000d - CGameMaster.Instance.CurServerTimeMS) / 1000d);
                param = msg.param;
                WaveCount = msg.currTime;
                // Integer division drops the remainder, so endDate 65999 gives 65.
                UsedTime = msg.endDate / 1000;
                //物品奖励
                InitAwardItem(msg.reward);
            }
        }

        /// <summary>
        /// Reuses the existing list when there is one, turns each drop into an ItemNeed, and then
        /// sorts the list with ItemSort.
        /// </summary>
        private void InitAwardItem(List<AtInstanceDropItems> arrItem)
        {
            if (ltAwardItems == null)
            {
                ltAwardItems = new List<ItemNeed>();
            }
            else
            {
                ltAwardItems.Clear();
            }
            for (int i = 0; i < arrItem.Count; i++)
            {
                ltAwardItems.Add(new ItemNeed(arrItem[i].itemId, arrItem[i].num));
            }
            ltAwardItems.Sort(ItemSort);
        }

        /// <summary>
        /// Type 99 items sort first; otherwise items compare by quality, highest first, then by
        /// item id, highest first, and two different types other than 99 compare by quality and id
        /// alone. A missing aItemData on either side makes the pair compare equal. Example: type 99
        /// quality 1, type 3 quality 5 id 200, and type 4 quality 5 id 300 sort as the type 99
        /// item, then id 300, then id 200.
        /// </summary>
        private int ItemSort(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData == null || y.aItemData == null)
            {
                return 0;
            }
            if (x.aItemData.type == y.aItemData.type)
            {
                return ItemSortQuicet(x, y);
            }
            else
            {
                if (x.aItemData.type == 99)
                {
                    return -1;
                }
                else if (y.aItemData.type == 99)
                {
                    return 1;
                }
                else
                {
                    return ItemSortQuicet(x, y);
                }
            }
        }

        /// <summary>
        /// Returns 1 when x has the lower quality, or the same quality and the lower id, so
        /// List.Sort places higher values earlier.
        /// </summary>
        private int ItemSortQuicet(ItemNeed x, ItemNeed y)
        {
            if (x.aItemData.quality == y.aItemData.quality)
            {
                if (x.nItemDataID == y.nItemDataID)
                {
                    return 0;
                }
                else if (x.nItemDataID < y.nItemDataID)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            else if (x.aItemData.quality < y.aItemData.quality)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }
    }

    /// <summary>
    /// 试炼结算模块
    /// </summary>
    public class UiTrialResultLogic : BomberUiLogicBase
    {
        private const string strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_BrokenArrayWindow/ui_BrokenArrayOverWindow.prefab";

        public const string strItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";


        private CMoudlePlay m_aMoudlePlay;

        /// <summary>
        /// Has to be set by SetTrialResultModel before each Open, because Close clears it.
        /// </summary>
        private TrialResultModel m_aResultModel;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return m_aMoudlePlay;
            }
        }

        public TrialResultModel ResultModel
        {
            get { return m_aResultModel; }
        }

        public UiTrialResultLogic(CMoudlePlay iMoudlePlay)
        {
            m_aMoudlePlay = iMoudlePlay;
        }

        /// <summary>
        /// 全屏界面
        /// </summary>
        /// <returns></returns>
        public override bool FullScene()
        {
            return true;
        }

        public override void Open()
        {
            // Without a model, an empty placeholder is used and an error is logged, so the window
            // still opens showing default values.
            if (m_aResultModel == null)
            {
                m_aResultModel = new TrialResultModel(null, null);
                BLog.E("没有获得试炼结算数据信息");
            }
            AddNeedResources(strPathUi, TUiResourceType.EUi);
            AddNeedResources(strItemPanelPath, TUiResourceType.EPanel);
            base.Open();
        }

        /// <summary>
        /// 设置试炼结算与奖励
        /// </summary>
        /// <param name="aModel"></param>
        public void SetTrialResultModel(TrialResultModel aModel)
        {
            m_aResultModel = aModel;
        }

        /// <summary>
        /// 提升战力界面打开
        /// </summary>
        /// <param name="eType"></param>
        public void OnClickUpPower(E_UIForType eType)
        {
            MoudlePlay.OpenUiForType(eType, 0);
        }

        /// <summary>
        /// 查看奖励详情
        /// </summary>
        public void OnClickLookAwardDetails()
        {
            // The empty check also stops the placeholder model, whose list and trialData are null,
            // from reaching the title lookup below.
            if (ResultModel == null || ResultModel.ArrAwardItems == null || ResultModel.ArrAwardItems.Count == 0)
            {
                return;
            }
            List<UiGetMulit_ItemLogic.TheItemInfo> arrItem = new List<UiGetMulit_ItemLogic.TheItemInfo>();
            for (int i = 0; i < ResultModel.ArrAwardItems.Count; i++)
            {
                arrItem.Add(new UiGetMulit_ItemLogic.TheItemInfo(ResultModel.ArrAwardItems[i]));
            }
            // The title is text 90096438 formatted with text 90100426 and the trial's name text.
            MoudlePlay.GetMulit_ItemLogic.Open(CTools.GetTextByStrID(90096438, CTools.GetTextByStrID(90100426), CTools.GetTextByStrID(ResultModel.trialData.TemplateData.name_id)), arrItem);
        }

        /// <summary>
        /// 关闭界面
        /// </summary>
        public override void Close()
        {
            m_aResultModel = null;
            base.Close();
        }

        /// <summary>
        /// 禁止返回关闭
        /// </summary>
        /// <returns></returns>
        public override bool BackCanCloseUI()
        {
            return false;
        }
        
        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
        }

        /// <summary>
        /// 获取品质等级
        /// </summary>
        /// <param name="aModel"></param>
        /// <returns></returns>
        public int GetPassGrade(TrialResultModel aModel)
        {
            // Checks the trial kinds in a fixed order and grades only the first kind for which
            // TrialLogic returns data.
            TrialGrottoesData grottoesData;
            TrialArmoryData armoryData;
            TrialPoolData poolData;
            TrialHiddenRatData hiddenRatData;

            if ((grottoesData = MoudlePlay.TrialLogic.GetGrottoesData()) != null)
            {
                int nBattleWave = grottoesData.waveNum;
                // pass_grade is scanned in array order and the first Key the wave count reaches
                // wins, so larger Keys have to come first for their grades to be reachable.
                // Example: [(10,3),(5,2),(0,1)] with 7 waves skips 10, matches 5 and returns 2.
                for (int i = 0; i < grottoesData.TemplateData.pass_grade.Length; i++)
                {
                    if (nBattleWave >= grottoesData.TemplateData.pass_grade[i].Key)
                    {
                        return grottoesData.TemplateData.pass_grade[i].Value;
                    }
                }
            }
            else if ((armoryData = MoudlePlay.TrialLogic.GetArmoryData()) != null)
            {
                int nBattleWave = armoryData.waveNum;
                for (int i = 0; i < armoryData.TemplateData.pass_grade.Length; i++)
                {
                    if (nBattleWave >= armoryData.TemplateData.pass_grade[i].Key)
                    {
                        return armoryData.TemplateData.pass_grade[i].Value;
                    }
                }
            }
            else if ((poolData = MoudlePlay.TrialLogic.GetPoolData()) != null)
            {
                int nBattleWave = poolData.waveNum;
                for (int i = 0; i < poolData.TemplateData.pass_grade.Length; i++)
                {
                    if (nBattleWave >= poolData.TemplateData.pass_grade[i].Key)
                    {
                        return poolData.TemplateData.pass_grade[i].Value;
                    }
                }
            }
            else if ((hiddenRatData = MoudlePlay.TrialLogic.GetHiddenRatData()) != null)
            {
                // hpPercent is multiplied by 100 and truncated, so 0.257 becomes 25, and an entry
                // matches when that is at most 100 minus its Key. Example: [(80,3),(50,2)] with 25
                // tests 25 <= 20, then 25 <= 50, and returns 2.
                int HPPercent = (int)(hiddenRatData.hpPercent * 100);
                for (int i = 0; i < hiddenRatData.TemplateData.pass_grade.Length; i++)
                {
                    if (HPPercent <= 100 - hiddenRatData.TemplateData.pass_grade[i].Key)
                    {
                        return hiddenRatData.TemplateData.pass_grade[i].Value;
                    }
                }
            }
            // 0 when no trial data is present or no threshold matches.
            return 0;
        }
    }
}
