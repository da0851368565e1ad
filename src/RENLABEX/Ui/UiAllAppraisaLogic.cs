/*
 * Logic for a one-click equipment appraisal window. On open it loads, per role, the ticked
 * equipment qualities and the "only suitable" flag from local settings, and on close it writes
 * them back. InitAppraisaMoney walks all equipment and sums, per quality, the silver cost of
 * pieces not yet fully appraised, once for every piece and once for pieces the role's career may
 * use. GetAppraisaWantMoney adds up the ticked qualities from that cache, picking the sum by
 * onlySuitable. SureAppraisalBtnIs checks silver against that total and either sends the batch
 * request or opens the exchange flow, and AppraisaResult closes on success or rebuilds the cache
 * and raises EventUpdateAppraisaMoney on failure.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Net;
using LiteCommon;
using LiteExtra;
using message;
using UnityEngine;


namespace RENLABEX.Ui
{
    /// <summary>
    /// 鉴定界面
    /// </summary>
    public class UiAllAppraisaLogic : UiFrameViewLogic
    {
        #region Param
        //装备一键鉴定界面布局文件 
        private const string const_strAllAppraisalPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_IdentifySpendWindow.prefab";
        //极简模式
        private const string m_strOnlySuitablePlayerPrefsKey = "OnlySuitable";
        //背包类型
        private E_BagType m_eLastType;
        //持久类型
        private const string m_strAppraisaPrefsKey = "Appraisa";
        /// <summary>
        /// Set once by the constructor; every method here reads role, items and notices through it.
        /// </summary>
        private CMoudlePlay m_iMoudlePlay = null;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }
        #endregion

        #region Delegate
        public System.Action EventUpdateAppraisaMoney;
        #endregion

        /// <summary>
        /// Ticked qualities, filled by ReadAppraisalSetUp on open, edited by AddEquipQuality and
        /// RemoveEquipQuality, and cleared on close after being saved.
        /// </summary>
        public List<E_Quality> m_ltEquipQuality = new List<E_Quality>() { };
        /// <summary>
        /// Per-quality cost cache built by InitAppraisaMoney; it is emptied on close so the next
        /// cost lookup rebuilds it.
        /// </summary>
        private Dictionary<E_Quality, AppraisaParam> m_dicAppraisaValue = new Dictionary<E_Quality, AppraisaParam>();
        /// <summary>
        /// Selection used only when the role has nothing saved.
        /// </summary>
        private E_Quality[] arr_DefaultAppraisa = new E_Quality[]{
            E_Quality.E_Quality_Orange,
            E_Quality.E_Quality_Purple
        };

        public UiAllAppraisaLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// 极简
        /// </summary>
        public bool onlySuitable { get; set; }

        public override void Open()
        {
            // Paras[0] must carry the bag type; without it Open returns before loading resources
            // or calling base.Open, so the window does not open.
            if (Paras.Length > 0)
            {
                m_eLastType = (E_BagType)Paras[0];
            }
            else
            {
                //窗口弹出之前一定要带属性了
                return;
            }
            AddNeedResources(const_strAllAppraisalPath, TUiResourceType.EUi);
            // The key is the role id followed by a suffix, so each role keeps its own flag; any
            // nonzero stored int reads as true.
            onlySuitable = LocalSettingHelper.GetInt(MoudlePlay.RoleInfo.RoleId + m_strOnlySuitablePlayerPrefsKey) != 0;
            ReadAppraisalSetUp();
            base.Open();
        }

        public override void Close()
        {
            // WriteAppraisalSetUp runs before the list is cleared; the other way round it would
            // see an empty list and save nothing.
            m_dicAppraisaValue.Clear();
            WriteAppraisalSetUp();
            m_ltEquipQuality.Clear();
            base.Close();
        }
        public void InitAppraisaMoney()
        {
            m_dicAppraisaValue.Clear();
            CItemBaseCell[] arrEquip = MoudlePlay.ItemLogic.GetAllEquip();
            CEquipItemInfo equipInfo = null;
            E_Quality eQuality = E_Quality.E_Quality_None;
            // Stays -1 when the role template is not found, so then only pieces with
            // profession_limited 0 count toward nOwnValue.
            int nRoleCareerType = -1;
            RoleBase roleTemplate = null;
            int nAppraisalCount = 0;
            if (AData<RoleBase>.Dict.TryGetValue(MoudlePlay.RoleInfo.JobID, out roleTemplate))
            {
                nRoleCareerType = roleTemplate.career;
            }
            for (int i = 0; i < arrEquip.Length; i++)
            {
                if (arrEquip[i].Meta != null)
                {
                    equipInfo = arrEquip[i].Meta as CEquipItemInfo;
                    // Skips fully appraised pieces and pieces without model or equip data.
                    if (equipInfo != null && equipInfo.eAuthenticateType != AuthenticateType.Complete
                        && equipInfo.aModelData != null
                        && equipInfo.aModelData.equip != null)
                    {
                        eQuality = (E_Quality)equipInfo.aModelData.quality;
                        // Reset per piece, so a piece with no silver entry adds 0 but still
                        // creates its quality bucket.
                        nAppraisalCount = 0;
                        if (equipInfo.aModelData.equip.authenticate_itemId != null)
                        {
                            for (int j = 0; j < equipInfo.aModelData.equip.authenticate_itemId.Length; j++)
                            {
                                // Only the first entry whose item id is the silver currency
                                // supplies the cost.
                                if (equipInfo.aModelData.equip.authenticate_itemId[j].m_itemId == CTools.GetCurrencyId(E_CoinType.Silver))
                                {
                                    nAppraisalCount = equipInfo.aModelData.equip.authenticate_itemId[j].m_strAppraisalCount;
                                    break;
                                }
                            }
                        }
                        if (!m_dicAppraisaValue.ContainsKey(eQuality))
                        {
                            m_dicAppraisaValue.Add(eQuality, new AppraisaParam());
                        }
                        // A limit of 0 matches any career. Example: role career 2, pieces costing
                        // 100 with limit 0 and 50 with limit 3 give nOwnValue 100 and nAllValuse
                        // 150.
                        if (equipInfo.aModelData.profession_limited == 0 || equipInfo.aModelData.profession_limited == nRoleCareerType)
                        {
                            m_dicAppraisaValue[eQuality].nOwnValue += nAppraisalCount;
                        }
                        m_dicAppraisaValue[eQuality].nAllValuse += nAppraisalCount;
                    }
                }
            }
        }
        public int GetAppraisaWantMoney()
        {
            // The cache is rebuilt only when empty; with no unappraised equipment it stays empty,
            // so it is rebuilt on every call.
            if (m_dicAppraisaValue.Count == 0)
            {
                InitAppraisaMoney();
            }
            int nResult = 0;
            for (int i = 0; i < m_ltEquipQuality.Count; i++)
            {
                // Ticked qualities with no unappraised pieces add nothing.
                if (m_dicAppraisaValue.ContainsKey(m_ltEquipQuality[i]))
                {
                    if (onlySuitable)
                    {
                        nResult += m_dicAppraisaValue[m_ltEquipQuality[i]].nOwnValue;
                    }
                    else
                    {
                        nResult += m_dicAppraisaValue[m_ltEquipQuality[i]].nAllValuse;
                    }
                }
            }
            return nResult;
        }
        public void AddEquipQuality(E_Quality equipQuality)
        {
            // Adding a quality that is already ticked does nothing.
            if (m_ltEquipQuality.IndexOf(equipQuality) == -1)
            {
                m_ltEquipQuality.Add(equipQuality);
            }
        }
        public void RemoveEquipQuality(E_Quality equipQuality)
        {
            // Removing a quality that is not ticked logs an error and changes nothing.
            if (m_ltEquipQuality.IndexOf(equipQuality) == -1)
            {
                BLog.E("勾选列表里没有勾选" + equipQuality.ToString());
                return;
            }
            m_ltEquipQuality.Remove(equipQuality);
        }
        /// <summary>
        /// Silver sums for one quality: nOwnValue for pieces the role may use, nAllValuse for all
        /// pieces.
        /// </summary>
        class AppraisaParam
        {
            public int nOwnValue = 0;
            public int nAllValuse = 0;
        }
        public void SureAppraisalBtnIs()
        {
            if (m_ltEquipQuality.Count > 0)
            {
                int nNeedMoney = GetAppraisaWantMoney();
                // Silver exactly equal to the cost counts as enough.
                if (MoudlePlay.RoleInfo.GetCurrencyNum(E_CoinType.Silver, true) >= nNeedMoney)
                {
                    int[] arrQuanlity = new int[m_ltEquipQuality.Count];
                    for (int i = 0; i < m_ltEquipQuality.Count; i++)
                    {
                        arrQuanlity[i] = (int)m_ltEquipQuality[i];
                    }
                    CAuthenticateMoreEquip139 sendMsg = new CAuthenticateMoreEquip139();
                    // The request always names the main bag, whatever bag type was passed to Open.
                    sendMsg.bagType = (int)E_BagType.E_Bag;
                    sendMsg.qualityType.AddRange(arrQuanlity);
                    sendMsg.onlySuitable = onlySuitable;
                    ATPackage.Instance.SendToServer(sendMsg, MoudlePlay.Master.NetGame);
                }
                else
                {
                    // With too little silver, a notice is shown and the exchange or recharge flow
                    // is opened for the needed amount.
                    MoudlePlay.ShowNotice(90096487);
                    //钱不够了  弹出金钱兑换框
                    CGameMaster.Instance.MoudlePlay.OpenExchangeOrRecharge(E_CoinType.Silver, nNeedMoney,false);
                }
            }
            else
            {
                //没选品质。提示一下
                if (MoudlePlay != null) { MoudlePlay.ShowNotice(90090257); }
            }
        }
        public void AppraisaResult(bool bResult)
        {
            if (bResult)
            {
                Close();
            }
            else
            {
                //失败了
                if (MoudlePlay != null) { MoudlePlay.ShowNotice(90096487); }
                // Rebuilds costs from the current equipment and tells listeners, so the shown cost
                // follows what is left to appraise.
                InitAppraisaMoney();
                if (EventUpdateAppraisaMoney != null) { EventUpdateAppraisaMoney(); }
            }
        }
        public void OpenShowTipsNotice()
        {
            MoudlePlay.ShowNotice(90091002);
        }
        public void OpenTispWiondow()
        {
            MoudlePlay.AppraisalTispLogic.Open();
        }
        #region 保持设置

        void ReadAppraisalSetUp()
        {
            // Stored as ticked quality ints joined by commas with a trailing comma, as
            // WriteAppraisalSetUp writes them.
            string theSetUp = LocalSettingHelper.GetString(MoudlePlay.RoleInfo.RoleId + m_strAppraisaPrefsKey);
            m_ltEquipQuality.Clear();
            if (string.IsNullOrEmpty(theSetUp))
            {
                //没有则默认选择2个品质
                m_ltEquipQuality.AddRange(arr_DefaultAppraisa);
            }
            else
            {
                string[] arr_SetUp = theSetUp.Split(",".ToCharArray());
                int tem = 0;
                for (int i = 0; i < arr_SetUp.Length; i++)
                {
                    // Entries that fail to parse, such as the empty one after the trailing comma,
                    // are skipped; parsed values are cast without a range check.
                    if (int.TryParse(arr_SetUp[i], out tem))
                    {
                        m_ltEquipQuality.Add((E_Quality)tem);
                    }
                }
            }
        }
        void WriteAppraisalSetUp()
        {
            System.Text.StringBuilder strBuild = new System.Text.StringBuilder();
            for (int i = 0; i < m_ltEquipQuality.Count; i++)
            {
                // Only values strictly between E_Quality_None and E_Quality_Amount are written.
                if (m_ltEquipQuality[i] > E_Quality.E_Quality_None && m_ltEquipQuality[i] < E_Quality.E_Quality_Amount)
                {
                    strBuild.Append((int)m_ltEquipQuality[i] + ",");
                }
            }
            // With nothing valid to write, it returns before saving either key, so the earlier
            // selection and flag stay stored.
            if (strBuild.Length == 0) return;
            LocalSettingHelper.SetString(MoudlePlay.RoleInfo.RoleId + m_strAppraisaPrefsKey, strBuild.ToString());
            LocalSettingHelper.SetInt(MoudlePlay.RoleInfo.RoleId + m_strOnlySuitablePlayerPrefsKey, onlySuitable ? 1 : 0);
        }
        #endregion
        // 界面类型
        public override E_UIForType UIType() { return E_UIForType.UI_AllAppraisa; }

    }

}
