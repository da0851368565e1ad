/*
 * Tracks the player's astrotech level, its yin and yang properties and the level of each door
 * type, and keeps two red points (swallow and level-up) in step with them. Message 1676 replaces
 * the whole CAstrotechInfo and then recomputes the red points, and material updates and energy
 * coin changes trigger the same recomputation. Configuration rows are looked up by 96000000 plus a
 * level, with the level capped by nTwometersMax. GetAstrotechStatus combines the current row with
 * the door levels to decide which red point may be lit. The Raise methods only forward to their
 * events, and the door tips panel is shown after a short delay and hidden on demand.
 */
using System.Collections.Generic;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Net;
using UnityEngine;
using message;

namespace RENLABEX.Game
{
    /// <summary>
    /// One property entry: the id, value and quality copied from a property in message 1676.
    /// </summary>
    public class CAstrotechProp
    {
        public int nPropID;
        public int nPropValue;
        public int nPropQuility;

        public CAstrotechProp(int type, int value, int quility)
        {
            this.nPropID = type;
            this.nPropValue = value;
            this.nPropQuility = quility;
        }
    }

    /// <summary>
    /// Holds the level and the two property lists. The lists are created in the constructor and
    /// Release only empties them, so they are never null.
    /// </summary>
    public class CAstrotechBase
    {        
        public int nLevel;   
        public List<CAstrotechProp> ltYinProp;
        public List<CAstrotechProp> ltYangProp;

        public CAstrotechBase()
        {
            ltYinProp = new List<CAstrotechProp>();
            ltYangProp = new List<CAstrotechProp>();
        }

        public void Release()
        {
            if (ltYinProp != null)
            {
                ltYinProp.Clear();
            }
            if (ltYangProp != null)
            {
                ltYangProp.Clear();
            }
        }
    }

    /// <summary>
    /// State of one door as sent in message 1676: its level, current experience and type.
    /// CAstrotechInfo keys doors by that type.
    /// </summary>
    public class DoorInfo
    {
        public int nLevel;
        public int nCurExp;
        public int nType;        

        public DoorInfo(int level, int curExp, int type)
        {
            this.nLevel = level;
            this.nCurExp = curExp;
            this.nType = type;
        }
    }

    /// <summary>
    /// Replaced as a whole by HandleSTwometersAndDoorInfoMsg; Release empties the nested lists and
    /// the door table.
    /// </summary>
    public class CAstrotechInfo
    {
        public CAstrotechBase iBase;
        /// <summary>
        /// Keyed by door type; CheckAllEightDoorFullLevel matches these keys against the current
        /// row's m_dicNeedMaxLevel.
        /// </summary>
        public Dictionary<int, DoorInfo> dicDoorInfo;        

        public CAstrotechInfo()
        {
            this.iBase = new CAstrotechBase();
            this.dicDoorInfo = new Dictionary<int, DoorInfo>();          
        }

        public void Release()
        {
            if (iBase != null)
            {
                iBase.Release();
            }
            if (dicDoorInfo != null)
            {
                dicDoorInfo.Clear();
            }
        }
    }

    public class CLogicAstrotech : CLogicBase
    {
        public delegate void DelegateSwallowJewelFinish();
        public delegate void DelegateAdvanceTwometersFinish();
        public delegate void DelegateUpdateAstrotechProp(List<int> ltYinPropIdLock, List<int> ltYangPropIdLock);
        public delegate void DelegateReincarnationFinish();

        public DelegateSwallowJewelFinish EventSwallowJewelFinish = null;
        public DelegateAdvanceTwometersFinish EventAdvanceTwometersFinish = null;
        public DelegateUpdateAstrotechProp EventUpdateAstrotechProp = null;
        public DelegateReincarnationFinish EventReincarnationFinish = null;

        private UiReincarnationLogic m_iUiReincarnation = null;
        /// <summary>
        /// Null until the first 1676 message and again after Release. Most lookups return false or
        /// a default when it is null, but CheckEnoughAstrotechLevelUpConsume reads it directly and
        /// needs it set.
        /// </summary>
        public CAstrotechInfo AstrotechInfo { get; set; }
        private UiAstrotechMainPanelLogic m_UiAstrotechMainPanel = null;
        private UiEightDoorTipsLogic m_UiEightDoorTipsLogic = null;
        CMoudlePlay m_iMoudlePlay = null;

        public UiReincarnationLogic UIReincarnation
        {
            get
            {
                if (m_iUiReincarnation == null)
                {
                    m_iUiReincarnation = new UiReincarnationLogic(this.m_iMoudlePlay);
                }

                return m_iUiReincarnation;
            }
        }

        public UiAstrotechMainPanelLogic UIAstrotechMainPanel
        {
            get
            {
                if (m_UiAstrotechMainPanel == null)
                {
                    m_UiAstrotechMainPanel = new UiAstrotechMainPanelLogic(this.m_iMoudlePlay);
                }

                return m_UiAstrotechMainPanel;
            }
        }

        public UiEightDoorTipsLogic UIEightDoorTips
        {
            get
            {
                if (m_UiEightDoorTipsLogic == null)
                {
                    m_UiEightDoorTipsLogic = new UiEightDoorTipsLogic(this.m_iMoudlePlay);
                }

                return m_UiEightDoorTipsLogic;
            }
        }

        public CLogicAstrotech(CMoudlePlay moudlePlay)
        {
            this.m_iMoudlePlay = moudlePlay;
        }

        /// <summary>
        /// Registers the 1676 handler and subscribes to material and coin changes so the red points
        /// follow inventory changes. Release undoes each of these steps.
        /// </summary>
        public override void Create()
        {
            base.Create();
            ATPackage.Instance.RegistResponseCallback<STwometersAndDoorInfoMsg1676>(1676, HandleSTwometersAndDoorInfoMsg);
            this.m_iMoudlePlay.ItemLogic.EventUpdateMaterial += new CLogicItem.DelegateUpdateMaterial(OnUpdateMaterial);
            this.m_iMoudlePlay.EventCoinNumChanged += UpdateItemMaterial;
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<STwometersAndDoorInfoMsg1676>(1676, HandleSTwometersAndDoorInfoMsg);            
            // Removing with a newly built delegate works because delegates compare equal when
            // their target and method match.
            this.m_iMoudlePlay.ItemLogic.EventUpdateMaterial -= new CLogicItem.DelegateUpdateMaterial(OnUpdateMaterial);
            this.m_iMoudlePlay.EventCoinNumChanged -= UpdateItemMaterial;
            ReleaseAstrotechInfo();
            base.Release();
        }

        public void RaiseSwallowJewelFinish()
        {
            if (EventSwallowJewelFinish != null)
                EventSwallowJewelFinish();
        }

        public void RaiseAdvanceTwometersFinish()
        {
            if (EventAdvanceTwometersFinish != null)
                EventAdvanceTwometersFinish();
        }

        /// <summary>
        /// Passes the two lock lists through unchanged; this class does not read them.
        /// </summary>
        public void RaiseUpdateAstrotechProp(List<int> ltYinPropIdLock, List<int> ltYangPropIdLock)
        {
            if (EventUpdateAstrotechProp != null)
                EventUpdateAstrotechProp(ltYinPropIdLock, ltYangPropIdLock);
        }

        public void RaiseReincarnationFinish()
        {
            if(EventReincarnationFinish != null)
                EventReincarnationFinish();
        }

        /// <summary>
        /// Schedules the tip once, 0.2 seconds later, with this logic object as the owner.
        /// HideEightDoorTips stops callbacks under that owner, so a hide that comes first cancels
        /// the pending show.
        /// </summary>
        public void ShowEightDoorTips(DoorInfo info, Vector3 v3Pos)
        {
            TimeCallBack.DelegateNormalCallBack callback = (object oTarget) =>
                {
                    if (UIEightDoorTips != null)
                        UIEightDoorTips.ShowTips(info, v3Pos);
                };

            TimeCallBack.BeginForNormalCallBack(this, 0.2f,callback, TimeCallBack.E_Style.E_Style_Once);
        }


        public void HideEightDoorTips()
        {
            TimeCallBack.StopAllSelf(this);
            if (UIEightDoorTips != null)
                UIEightDoorTips.HideTips();
        }

        /// <summary>
        /// Returns the row for the level below the current one, and level 0 has none. Example:
        /// level 3 looks up 96000002.
        /// </summary>
        public bool GetPreviousAstrotechData(out AstrotechData iData)
        {
            if (AstrotechInfo == null || AstrotechInfo.iBase.nLevel == 0)
            {
                iData = null;
                return false;
            }

            int nonID = 96000000 + AstrotechInfo.iBase.nLevel - 1;
            return AData<AstrotechData>.Dict.TryGetValue(nonID, out iData);
        }

        /// <summary>
        /// Row for the current level, for example level 3 looks up 96000003. Returns false if the
        /// info is missing or the table lacks that id.
        /// </summary>
        public bool GetCurrAstrotechData(out AstrotechData iData)
        {
            if (AstrotechInfo == null)
            {
                iData = null;
                return false;
            }

            int nonID = 96000000 + AstrotechInfo.iBase.nLevel;
            return AData<AstrotechData>.Dict.TryGetValue(nonID, out iData);
        }

        /// <summary>
        /// There is no next row once level + 1 exceeds nTwometersMax. Example: with a maximum of
        /// 10, level 9 looks up 96000010 and level 10 returns false.
        /// </summary>
        public bool GetNextAstrotechData(out AstrotechData iData)
        {
            if (AstrotechInfo == null || AstrotechInfo.iBase.nLevel + 1 > OdddoorConfigData.Get().nTwometersMax)
            {
                iData = null;
                return false;
            }

            int nonID = 96000000 + AstrotechInfo.iBase.nLevel + 1;
            return AData<AstrotechData>.Dict.TryGetValue(nonID, out iData);
        }

        /// <summary>
        /// Returns Normal when the info or the current row is missing. At the maximum level the
        /// status is FullLevel. Otherwise it is LevelUp when the row's m_arrOpenDoor starts with 0
        /// and it has no m_dicNeedMaxLevel, or when every required door has reached its level, and
        /// Normal in all other cases.
        /// </summary>
        public E_AstrotechStatus GetAstrotechStatus()
        {
            E_AstrotechStatus eStatus = E_AstrotechStatus.E_Normal;

            if (AstrotechInfo == null)
                return eStatus;

            AstrotechData iData = null;

            if(GetCurrAstrotechData(out iData))
            {
                if(AstrotechInfo.iBase.nLevel == OdddoorConfigData.Get().nTwometersMax)
                {
                    eStatus = E_AstrotechStatus.E_FullLevel;
                }
                else
                {
                    //开启新的一个不可以吞噬
                    if(iData.m_arrOpenDoor.Length > 0 && iData.m_arrOpenDoor[0] == 0 && iData.m_dicNeedMaxLevel == null)
                    {
                        eStatus = E_AstrotechStatus.E_LevelUp;
                    }
                    else if(CheckAllEightDoorFullLevel())
                    {
                        eStatus = E_AstrotechStatus.E_LevelUp;
                    }
                }               
            }

            return eStatus;
        }

        private void OnUpdateMaterial(int nItemId)
        {
            ReSetRedPosition();
        }

        /// <summary>
        /// Only energy changes matter. A rise while the swallow point is already lit, or a fall
        /// while it is already off, skips the recomputation; every other energy change recomputes
        /// both points.
        /// </summary>
        private void UpdateItemMaterial(E_CoinType coinType, int lastValue, int newValue)
        {
            if (coinType != E_CoinType.Energy)
                return;

            bool bIsContainProp = m_iMoudlePlay.LogicRedPoint.CheckRedPointState(RedPointFunctionType.AstrotechSwallow);

            if (newValue > lastValue && bIsContainProp)
                return;

            if (newValue < lastValue && !bIsContainProp)
                return;

            ReSetRedPosition();
        }

        /// <summary>
        /// Does nothing until the astrotech function is open. Each branch sets both flags, so at
        /// most one of swallow or level-up is lit. Normal lights swallow when a jewel is
        /// affordable. LevelUp lights level-up when the items, door levels and peak level all
        /// suffice. FullLevel lights swallow only while some required door is below its level.
        /// </summary>
        public void ReSetRedPosition()
        {
            if (!m_iMoudlePlay.IsOpenFunction(E_UIForType.UI_Astrotech))
                return;

            switch (GetAstrotechStatus())
            {
                case E_AstrotechStatus.E_Normal:

                    bool bNormalStatus = CheckEnoughAstrotechSwallowConsume();
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechSwallow, bNormalStatus, true);
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechLevelUP, false, true);
                    break;
                case E_AstrotechStatus.E_LevelUp:
                    bool bLevelUpStatus = CheckEnoughAstrotechLevelUpConsume() && CheckAllEightDoorFullLevel() && CheckEnoughRolePeakLevel();                    
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechLevelUP, bLevelUpStatus, true);
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechSwallow, false, true);
                    break;
                case E_AstrotechStatus.E_FullLevel:
                    if (CheckAllEightDoorFullLevel())
                    {
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechSwallow, false, true);
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechLevelUP, false, true);
                    }
                    else
                    {
                        bool fullLevelStatus = CheckEnoughAstrotechSwallowConsume();
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechSwallow, fullLevelStatus, true);
                        m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.AstrotechLevelUP, false, true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts a consume string with the item converter and returns the first ItemNeed, or
        /// null when the conversion yields no entries.
        /// </summary>
        public ItemNeed ParseConsumePara(string strItem)
        {
            ItemBaseData.ComvertyNeedRefineNumerPropperty propper = new ItemBaseData.ComvertyNeedRefineNumerPropperty() ;
            object comvertObj = null;
            propper.To(strItem, out comvertObj);

            ItemNeed[] curNeedItem = (ItemNeed[])comvertObj;
            if (curNeedItem != null && curNeedItem.Length > 0)
            {
                return curNeedItem[0];
            }

            return null;
        }

        /// <summary>
        /// Compares the role's peak level with the next row's nLevelNeed minus 1000000. For
        /// example, an nLevelNeed of 1000050 requires peak level 50. Returns false when there is no
        /// next row.
        /// </summary>
        public bool CheckEnoughRolePeakLevel()
        {
            AstrotechData iData;
            if (GetNextAstrotechData(out iData))
            {
                if (CGameMaster.Instance.MoudlePlay.RoleInfo.RolePeakLevel >= iData.nLevelNeed - 1000000)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Uses the same subtraction as CheckEnoughRolePeakLevel; -1 means there is no next row.
        /// </summary>
        public int GetNeedRolePeakLevel()
        {
            AstrotechData iData;
            if (GetNextAstrotechData(out iData))
            {
                return iData.nLevelNeed - 1000000;
            }

            return -1;
        }

        /// <summary>
        /// Finds the smallest cost among the owned type-46 items, parsed from each item's para3,
        /// and compares it with the owned count of the configured cost item. Example: costs 5 and 3
        /// with 4 owned give nMin 3 and true. Zero stands for no cost seen yet, so a parsed 0 is
        /// replaced by the next cost. If no cost parses, nMin stays 0 and any owned jewel is
        /// enough.
        /// </summary>
        public bool CheckEnoughAstrotechSwallowConsume()
        {
            int nJewel = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(OdddoorConfigData.Get().nCostType, true);
            CNormalItemInfo[] aiJewels = m_iMoudlePlay.ItemLogic.GetNormalItemsByType(46);
            int nMin = 0;

            bool bIsEnoughJewel = false;

            if (aiJewels != null)
            {
                for (int i = 0; i < aiJewels.Length; i++)
                {
                    var item = aiJewels[i];
                    if (item != null)
                    {
                        ItemNeed itemNeed = ParseConsumePara(item.aModelData.para3);

                        if(itemNeed != null)
                        {
                            if (nMin == 0)
                            {
                                nMin = itemNeed.nNumber;
                            }
                            else
                            {
                                if (nMin > itemNeed.nNumber)
                                {
                                    nMin = itemNeed.nNumber;
                                }
                            }
                        }
                    }
                }

                // An empty array leaves nMin at 0, so the Length check is what makes the result
                // false when no jewel is owned.
                if (aiJewels.Length > 0 && nMin <= nJewel)
                {
                    bIsEnoughJewel = true;
                }
            }

            return bIsEnoughJewel;
        }

        /// <summary>
        /// True when every item cost of the next row is met. False at the maximum level or at the
        /// first item that falls short. If the next row is missing, the loop is skipped and the
        /// result is true.
        /// </summary>
        public bool CheckEnoughAstrotechLevelUpConsume()
        {
            if (AstrotechInfo.iBase.nLevel >= OdddoorConfigData.Get().nTwometersMax)
                return false;


            AstrotechData iNextData;
            if (GetNextAstrotechData(out iNextData))
            {
                for (int i = 0; i < iNextData.itemCost.Count; i++)
                {
                    int nId = iNextData.itemCost[i].nID;
                    int nNum = iNextData.itemCost[i].nValue;

                    if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nId, true) < nNum)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Returns the id of the first cost item the player lacks, in itemCost order. Returns 0
        /// when all costs are met or there is no next row.
        /// </summary>
        public int GetNotEnoughAstrotechLevelUpItem()
        {
            int nItemID = 0;
            AstrotechData iNextData;
            if (GetNextAstrotechData(out iNextData))
            {
                for (int i = 0; i < iNextData.itemCost.Count; i++)
                {
                    int nId = iNextData.itemCost[i].nID;
                    int nNum = iNextData.itemCost[i].nValue;

                    if (m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(nId, true) < nNum)
                    {
                        nItemID = nId;
                        break;
                    }
                }
            }

            return nItemID;
        }

        /// <summary>
        /// Checks only doors that appear in both the door table and the current row's
        /// m_dicNeedMaxLevel, so doors without a requirement are ignored. Returns true when there
        /// is no current row or no requirement map.
        /// </summary>
        public bool CheckAllEightDoorFullLevel()
        {
            AstrotechData iData;
            if (GetCurrAstrotechData(out iData))
            {
                foreach (var item in AstrotechInfo.dicDoorInfo)
                {
                    if (iData.m_dicNeedMaxLevel != null && iData.m_dicNeedMaxLevel.ContainsKey(item.Key))
                    {
                        if (item.Value.nLevel < iData.m_dicNeedMaxLevel[item.Key])
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike CheckEnoughAstrotechSwallowConsume, this only requires owning at least one
        /// type-46 item and ignores cost.
        /// </summary>
        public bool CheckEnoughAstrotechSwallowItem()
        {
            int nJewel = m_iMoudlePlay.ItemLogic.GetItemCountIgnoreBind(OdddoorConfigData.Get().nCostType, true);
            CNormalItemInfo[] aiJewels = m_iMoudlePlay.ItemLogic.GetNormalItemsByType(46);

            bool bIsEnoughJewel = false;

            if (aiJewels != null)
            {
                if (aiJewels.Length > 0)
                {
                    bIsEnoughJewel = true;
                }
            }

            return bIsEnoughJewel;
        }

        #region Message Handler
        /// <summary>
        /// Builds a fresh info object instead of updating the old one, so properties or doors
        /// missing from the message are gone afterwards. A door type repeated in msg.doors makes
        /// Dictionary.Add throw. Red points are recomputed only after all the data is stored.
        /// </summary>
        private void HandleSTwometersAndDoorInfoMsg(STwometersAndDoorInfoMsg1676 msg)
        {
            this.AstrotechInfo = new CAstrotechInfo();
            this.AstrotechInfo.iBase.nLevel = msg.tInfo.tLevel;
            foreach (EquipItemPropInfo yin in msg.tInfo.yinProList)
            {
                // propValue is cast to int before it is stored; the yang list below does the same.
                this.AstrotechInfo.iBase.ltYinProp.Add(new CAstrotechProp(yin.propId, (int)yin.propValue, yin.propQuility));
            }
            foreach (EquipItemPropInfo yang in msg.tInfo.yangProList)
            {
                this.AstrotechInfo.iBase.ltYangProp.Add(new CAstrotechProp(yang.propId, (int)yang.propValue, yang.propQuility));
            }
            
            foreach (message.DoorInfo info in msg.doors)
            {
                this.AstrotechInfo.dicDoorInfo.Add(info.dType, new DoorInfo(info.dLevel, info.dExp, info.dType));
            }
            ReSetRedPosition();
        }
        #endregion

        #region Help Method
        /// <summary>
        /// Empties the nested collections before dropping the reference. Afterwards the lookups
        /// behave as if no 1676 message had arrived.
        /// </summary>
        private void ReleaseAstrotechInfo()
        {
            if (this.AstrotechInfo != null)
            {
                this.AstrotechInfo.Release();
                this.AstrotechInfo = null;
            }
        }

        /// <summary>
        /// 属性对应的战力
        /// </summary>
        public float GetPropertyPower(int nPropID, float fPropValue)
        {
            // Scales the property value by the property's multiplier for the role's career. For
            // example, a value of 10 with a multiplier of 2.5 gives 25. An unknown property id
            // gives 0.
            float fValue = 0;
            PropertyData iData;

            if (AData<PropertyData>.Dict.TryGetValue(nPropID, out iData))
            {
                fValue = fPropValue * iData.GetValueByCareer(CGameMaster.Instance.MoudlePlay.RoleInfo.CareerType);
            }

            return fValue;
        }

        #endregion
    }
}
