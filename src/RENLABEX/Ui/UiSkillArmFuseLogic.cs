/*
 * Backs the arm fuse window and sends its related requests. DicPointsCombine lazily builds a map
 * from each SkillGadBuildData row's pointsCombine array to its pointPriority and is rebuilt after
 * each Close. GetAllSellItemsByQuality filters the role's arm items by quality into a reusable
 * list, sorted highest quality first. Four methods each build and send one request: light up a
 * tray point (1796), exchange essence (1798), decompose arms (1800) and fuse (1794).
 */
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteExtra;
using message;
using System.Collections.Generic;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 符文融合界面
    /// </summary>
    public class UiSkillArmFuseLogic : BomberUiLogicBase
    {
        #region MoudlePlay
        /// <summary>
        /// 玩法模组
        /// </summary>
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }
        #endregion

        /// <summary>
        /// The keys are int arrays, which a Dictionary compares by reference. A lookup with a newly
        /// built array holding the same numbers will not match; only the array instances taken from
        /// the table rows will.
        /// </summary>
        Dictionary<int[], int> m_dicPointsCombine;
        public Dictionary<int[], int> DicPointsCombine
        {
            get
            {
                if (m_dicPointsCombine == null)
                {
                    m_dicPointsCombine = new Dictionary<int[], int>();
                    // Built once per open; an empty table gives an empty map, which is kept until
                    // Close.
                    if (AData<SkillGadBuildData>.Dict.Count > 0)
                    {

                        var dic = AData<SkillGadBuildData>.Dict.GetEnumerator();
                        while (dic.MoveNext())
                        {
                            // Null rows are skipped. Rows whose arrays have equal contents but are
                            // separate instances both go in, while the same array instance twice
                            // would make Add throw.
                            if (dic.Current.Value!=null)
                            {

                                m_dicPointsCombine.Add(dic.Current.Value.pointsCombine,dic.Current.Value.pointPriority);
                            }
                        }
                    }
                }
                return m_dicPointsCombine;
            }
        }
        /// <summary>
        /// 构造函数.
        /// </summary>
        public UiSkillArmFuseLogic(CMoudlePlay moudlePlay)
        {
            m_aMoudlePlay = moudlePlay;
        }

        public const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ui_SkillWindow_Rune.prefab";
        public const string const_strArmItemPath= "Assets/Source_UI/UISource/Source_Prefab/package_ui_SkillWindow/ItemModel.prefab";
        CMoudlePlay m_aMoudlePlay;
        /// <summary>
        /// 打开
        /// </summary>
        public override void Open()
        {
            AddNeedResources(const_strDesignerPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strArmItemPath, TUiResourceType.EPanel, false);
            base.Open();
        }

        /// <summary>
        /// 隐藏界面
        /// </summary>
        public override void Close()
        {
            // Dropping the cache makes the next access rebuild it from the table.
            m_dicPointsCombine = null;
            armList = null;

            base.Close();
        }

        /// <summary>
        /// 分解装备列表
        /// </summary>
        List<CArmItemInfo> armList;
        public List<CArmItemInfo> ArmList
        {
            get
            {
                return armList;
            }
        }

        /// <summary>
        /// A null quality list returns null and leaves the previous list untouched.
        /// </summary>
        public List<CArmItemInfo> GetAllSellItemsByQuality(List<E_Quality> sellQuality)
        {
            if (sellQuality == null)
            {
                return null;
            }
            if (armList == null)
            {
                armList = new List<CArmItemInfo>();
            }
            // The same list instance is cleared and refilled on every call, so a caller still
            // holding an earlier result sees it change.
            armList.Clear();
            // Takes a snapshot of the arm list so the loop works on a fixed copy.
            CArmItemInfo[] armInfo = MoudlePlay.RoleInfo.SkillInfo.AllArmInfo.ltArmItemInfo.ToArray();
            for (int i = 0; i < armInfo.Length; i++)
            {
                // Items are filtered by their model data's quality, but the sort below orders them
                // by nQuality.
                if (armInfo[i] != null && sellQuality.Contains((E_Quality)armInfo[i].AModelData.quality))
                {
                    armList.Add(armInfo[i]);
                }
            }
            // The comparer puts higher nQuality first: a = 3 and b = 5 returns 1, so b comes
            // before a. List.Sort is not stable, so items with equal quality may change order.
            armList.Sort((a, b) =>
           {
               if (a.nQuality < b.nQuality)
               {
                   return 1;
               }
               else if (a.nQuality > b.nQuality)
               {
                   return -1;
               }
               else
               {
                   return 0;
               }
           });
            return armList;
        }

        /// <summary>
        /// 符能盘点亮符点
        /// </summary>
        /// <param name="starTrayId"></param>
        /// <param name="type"></param>
        public void LightUp(int starTrayId, int type)
        {
            CRequestLightUpByTypeMsg1796 msg = new CRequestLightUpByTypeMsg1796();
            msg.starTrayId = starTrayId;
            msg.type = type;
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 精华兑换
        /// </summary>
        public void ExchangeOfEssence()
        {
            CRequestExchangeOfEssenceMsg1798 msg = new CRequestExchangeOfEssenceMsg1798();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 分解战纹
        /// </summary>
        public void EecomposeArm(Dictionary<int,int> dic)
        {
            CRequestEecomposeArmMsg1800 msg = new CRequestEecomposeArmMsg1800();
            // Each id/count pair becomes one key/value entry in the request; an empty dictionary
            // sends a request with no entries.
            foreach (var item in dic)
            {
                IntIntKeyVal val = new IntIntKeyVal();
                val.key = item.Key;
                val.value = item.Value;
                msg.infos.Add(val);
            }
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
        /// <summary>
        /// 战纹符能融合
        /// </summary>
        public void FuseArm()
        {
            // The fuse request carries no fields.
            CRequestFuseArmMsg1794 msg = new CRequestFuseArmMsg1794();
            ATPackage.Instance.SendToServer(msg, MoudlePlay.Master.NetGame);
        }
    }
}
