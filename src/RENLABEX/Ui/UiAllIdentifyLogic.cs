/*
 * Shows the result of identifying several equipment pieces at once. Open takes the server result
 * and sorts each matching unequipped piece into a suit or non-suit dictionary keyed by quality.
 * Only then does it load the window, so the view reads dictionaries that are already filled.
 * IdentifyModel keeps, per quality bucket, how many pieces were counted and the summed appraisal
 * amount for one item id. Close clears all four dictionaries before closing the base window.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiAllIdentifyLogic : UiFrameViewLogic
    {
        #region  data

        private const string const_strAllIdentifyPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/ui_IdentifySpendSuccessWindow.prefab";

        private const string const_strAllIdentifyItemPanelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/IdentifySpendSuccess_Appraisal.prefab";

        public string StrAllIdentifyItemPanelPath
        {
            get { return const_strAllIdentifyItemPanelPath; }
        }

        CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }

        /// <summary>
        /// 鉴定道具
        /// </summary>
        public MELRATRADictionary<int, IdentifyModel> m_dictConsumables = new MELRATRADictionary<int, IdentifyModel>();
        #endregion

        public MELRATRADictionary<int, IdentifyModel> m_dictEquipCount = new MELRATRADictionary<int, IdentifyModel>();

        //新方法装备
        public MELRATRADictionary<int, IdentifyModel> m_dicSuitEquip = new MELRATRADictionary<int, IdentifyModel>();
        public MELRATRADictionary<int, int> m_dicSuitConstumbles = new MELRATRADictionary<int, int>();

        public UiAllIdentifyLogic(CMoudlePlay moudlePlay)
        {
            m_iMoudlePlay = moudlePlay;
        }

        UiAllIdentifyLogic m_uiAllIdentifyLogic;

        /// <summary>
        /// Created on first access and cached; it is a separate instance built with the same
        /// MoudlePlay.
        /// </summary>
        public UiAllIdentifyLogic AllIdentifyLogic
        {
            get
            {
                if (m_uiAllIdentifyLogic == null)
                {
                    m_uiAllIdentifyLogic = new UiAllIdentifyLogic(MoudlePlay);
                }
                return m_uiAllIdentifyLogic;
            }
        }

        public void Open(SAuthenticateMoreEquipResult446 result)
        {
            // A second result that arrives while the window is showing is ignored, so its pieces
            // are not added.
            if (IsShowing)
            {
                return;
            }
            AddNeedResources(const_strAllIdentifyPanelPath, TUiResourceType.EUi, false);
            AddNeedResources(const_strAllIdentifyItemPanelPath, TUiResourceType.EPanel, false);
            // Sorting happens before base.Open so the dictionaries are ready when the window
            // builds.
            HandleEquipQualityUpdate(result);
            base.Open();
        }

        public override void Close()
        {
                m_dictConsumables.Clear();
                m_dictEquipCount.Clear();
                m_dicSuitEquip.Clear();
                m_dicSuitConstumbles.Clear();
            base.Close();
        }

        public void HandleEquipQualityUpdate(SAuthenticateMoreEquipResult446 data)
        {
            string[] arrResult = data.equipId.ToArray();

            // Each unequipped piece is compared with every uid in the result, so a uid listed
            // twice adds the piece twice. Pieces with suits_id above zero go to m_dicSuitEquip and
            // the rest to m_dictEquipCount.
            foreach (CItemBaseCell aItemCell in m_iMoudlePlay.ItemLogic.GetAllEquipWithoutEquiped())
            {
                CEquipItemInfo eInfo = aItemCell.Meta as CEquipItemInfo;
                if (eInfo != null && eInfo.aModelData != null && arrResult != null)
                {
                    for (int j = 0; j < arrResult.Length; j++)
                    {
                        if (arrResult[j] == eInfo.strUid)
                        {
                            if (eInfo.aModelData != null && eInfo.aModelData.equip!=null && eInfo.aModelData.equip.suits_id > 0)
                            {
                                AddEquip(m_dicSuitEquip, eInfo);
                            }
                            else
                            {
                                AddEquip(m_dictEquipCount, eInfo);
                            }
                        }
                    }
                }
            }
            // Red points are refreshed once, after all pieces are sorted.
            MoudlePlay.ItemLogic.SetRedPointState();
        }

        private void AddEquip(MELRATRADictionary<int, IdentifyModel> dicEquip, CEquipItemInfo itemInfo)
        {
            if (dicEquip !=null && itemInfo.aModelData != null && itemInfo.aModelData.equip!=null)
            {
               // Qualities above 8 share the bucket key 100, while 8 and below use their own
               // value: qualities 9 and 12 both land in 100, and quality 5 lands in 5.
               if(itemInfo.aModelData.quality > 8)
                {
                    // The first piece in a bucket creates its model and later pieces add to it;
                    // either way, Add counts the piece once.
                    if (!dicEquip.ContainsKey(100))
                    {
                        dicEquip.Add(100, new IdentifyModel().Add(itemInfo.aModelData.equip.authenticate_itemId));
                    }
                    else
                    {
                        dicEquip[100].Add(itemInfo.aModelData.equip.authenticate_itemId);
                    }
                }
                else
                {
                    if (!dicEquip.ContainsKey(itemInfo.aModelData.quality))
                    {
                        dicEquip.Add(itemInfo.aModelData.quality, new IdentifyModel().Add(itemInfo.aModelData.equip.authenticate_itemId));
                    }
                    else
                    {
                        dicEquip[itemInfo.aModelData.quality].Add(itemInfo.aModelData.equip.authenticate_itemId);
                    }
                }
            } 
        }

        /// <summary>
        /// Adds each nonzero appraisal item id's amount into dicMaterial, on top of any existing
        /// total: item 501 with 3 from this piece and 4 from an earlier one gives 7.
        /// </summary>
        private void AddMaterial(MELRATRADictionary<int,int> dicMaterial,CEquipItemInfo itemInfo)
        {
            if (dicMaterial != null && itemInfo.aModelData.equip != null && itemInfo.aModelData.equip.authenticate_itemId !=null)
            {
                for (int i = 0; i < itemInfo.aModelData.equip.authenticate_itemId.Length; i++)
                {
                    if (m_dictConsumables != null && itemInfo.aModelData.equip.authenticate_itemId[i].m_itemId != 0)
                    {
                        if (!dicMaterial.ContainsKey(itemInfo.aModelData.equip.authenticate_itemId[i].m_itemId))
                        {
                            dicMaterial.Add(itemInfo.aModelData.equip.authenticate_itemId[i].m_itemId, itemInfo.aModelData.equip.authenticate_itemId[i].m_strAppraisalCount);
                        }
                        else
                        {
                            dicMaterial[itemInfo.aModelData.equip.authenticate_itemId[i].m_itemId] += itemInfo.aModelData.equip.authenticate_itemId[i].m_strAppraisalCount;
                        }
                    }
                }
            }
        } 
    }

    /// <summary>
    /// Holds one bucket's totals: nNum is the piece count, nMoney the summed appraisal amount, and
    /// nItemId the appraisal item id that nMoney counts.
    /// </summary>
    public class IdentifyModel
    {
        public int nMoney;
        public int nNum;
        public int nItemId;

        public IdentifyModel()
        {
        }

        /// <summary>
        /// Adds each appraisal entry with a count of 0, so per entry only nMoney grows, then counts
        /// the piece once; a null array returns without counting it. Example: two pieces, each with
        /// one entry for item 501 and amount 3, give nItemId 501, nMoney 6 and nNum 2.
        /// </summary>
        public IdentifyModel Add(EquipBaseData.AppraisalData[] arrInfo)
        {
            if (arrInfo == null)
            {
                return this;
            }
            for (int i = 0; i < arrInfo.Length; i++)
            {
                Add(arrInfo[i],0);
            }
            this.nNum++;
            return this;
        }

        public void Add(EquipBaseData.AppraisalData aInfo,int num = 1)
        {
            // Entries with item id 0 are skipped. Once nItemId is set, entries of any other id are
            // skipped too, so a model tracks only the first nonzero id it sees.
            if (aInfo.m_itemId == 0 || (aInfo.m_itemId != nItemId && nItemId != 0))
            {
                return;
            }
            nItemId = aInfo.m_itemId;
            nMoney += aInfo.m_strAppraisalCount;
            nNum += num;
        }
    }
}
