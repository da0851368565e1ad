/*
 * Drives a window at the roll-message level that shows how character stats change, either when one
 * equipment piece replaces another or when an exchange consumes stat amounts. For equipment,
 * Open(old, new, role) sums each piece's property lists into m_oldPropertyDic and
 * m_newPropertyDic. GetChangePropertyList then copies the role's current values for the touched
 * ids into m_oldPropertyDics, and GetNewPropertyDics computes per-id differences and writes role
 * value plus difference into m_newPropertyDics. Both result sets are sorted by id and exposed
 * through oldPropertyDic and newPropertyDic. The exchange path fills those result sets directly
 * from live fight properties, and Close clears the piece and result sets before the base class
 * closes.
 */
using RENLABEX.Data;
using RENLABEX.Game;

using System.Collections.Generic;
using LiteExtra;

namespace RENLABEX.Ui
{
//装备5进1属性变化的界面
    public class UiPropertyChanggeLogic : BomberUiLogicBase
    {
        //属性变化资源
        const string const_StrPropertyChangePath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/ui_MainWindow_PropertyChangeWindow.prefab";
        /// <summary>
        /// Prefab for one property row, registered as a panel resource next to the main window
        /// prefab.
        /// </summary>
        public const string const_StrPropertyItemPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/PropertyChangeWindow_propertylistModel.prefab";

        public delegate void DelegateOnRefreshPropertyChange();
        public DelegateOnRefreshPropertyChange EventOnRefreshPropertyChange;

        private CMoudlePlay m_iMoudlePlay;//战斗模块接口
        public CMoudlePlay MoudlePlay { get { return m_iMoudlePlay; } }
		
		private bool m_bIsOnlyGsValue = false;
        public UiPropertyChanggeLogic(CMoudlePlay iMoudlePlay)
        {
            m_iMoudlePlay = iMoudlePlay;
        }

        public bool IsOnlyGsValue { get { return m_bIsOnlyGsValue; } }

        /// <summary>
        /// Closing first when already showing makes the resources be registered again and the
        /// window rebuilt, with the main prefab as EUi and the row prefab as EPanel, before
        /// base.Open runs.
        /// </summary>
        public override void Open()
        {
            if (IsShowing)
            {
                //已经显示则先关闭
                Close();
            }
            //开始打开游戏中需要的资源	    
            AddNeedResources(const_StrPropertyChangePath, BomberUiLogicBase.TUiResourceType.EUi, false);
            AddNeedResources(const_StrPropertyItemPath, TUiResourceType.EPanel,false);
            base.Open();
        }

        /// <summary>
        /// Difference new minus old per property id, rebuilt on every equipment Open by
        /// GetNewPropertyDics.
        /// </summary>
        private MELRATRADictionary<int, float> m_chaDic = new MELRATRADictionary<int, float>();//计算属性变化属性集合
        /// <summary>
        /// Summed property values of the old equipment piece, keyed by property id.
        /// </summary>
        private MELRATRADictionary<int, float> m_oldPropertyDic = new MELRATRADictionary<int, float>();//老的属性集合
        /// <summary>
        /// Summed property values of the new equipment piece, keyed by property id.
        /// </summary>
        private MELRATRADictionary<int, float> m_newPropertyDic = new MELRATRADictionary<int, float>();//新的属性集合
        /// <summary>
        /// Role's current value for each id either piece touches; ids whose difference is zero are
        /// removed again.
        /// </summary>
        private MELRATRADictionary<int, float> m_oldPropertyDics = new MELRATRADictionary<int, float>();//老的属性集合值
        /// <summary>
        /// Role value plus difference for each changed id the role has.
        /// </summary>
        private MELRATRADictionary<int, float> m_newPropertyDics = new MELRATRADictionary<int, float>();//新的属性集合值
        /// <summary>
        /// Role property snapshot handed in by the equipment Open and replaced on each such call.
        /// </summary>
        private MELRATRADictionary<int, float> m_ltRolePropertys = new MELRATRADictionary<int, float>();//角色属性
        /// <summary>
        /// Property ids for minimum and maximum attack; property id 1 entries are split into these
        /// two.
        /// </summary>
        private int nMinAttackId = 102;
        private int nMaxAttackId = 103;
        /// <summary>
        /// 打开属性界面
        /// </summary>
        public void Open(CEquipItemInfo aOldEquipInfo, CEquipItemInfo aNewEquipInfo, MELRATRADictionary<int, float> ltRolePropertys)
        {
            // Close clears the four piece and result sets, so each call starts from empty sets.
            if (IsShowing)
            {
                Close();
            }               
            m_ltRolePropertys = ltRolePropertys;
            if (m_newPropertyDic != null) m_newPropertyDic.Clear();
            if (m_oldPropertyDic != null) m_oldPropertyDic.Clear();
            if (m_newPropertyDics != null)  m_newPropertyDics.Clear();
            if (m_oldPropertyDics != null) m_oldPropertyDics.Clear();
            // A null old piece leaves the old set empty, so every property of the new piece counts
            // as a full gain.
            if (aOldEquipInfo != null)
            {
                SetAllChangeProperty(m_oldPropertyDic, aOldEquipInfo);
            }           
            // A null new piece leaves the new set empty, so every old property counts as a full
            // loss.
            SetAllChangeProperty(m_newPropertyDic, aNewEquipInfo);
            // Must run before GetNewPropertyDics, which reads m_oldPropertyDics and prunes
            // unchanged ids from it.
            GetChangePropertyList();//获取属性变化的集合
			GetNewPropertyDics();
            // The window opens only when at least one id changed and the role has a value for it;
            // otherwise it stays closed, even if it was showing before this call.
            if (m_newPropertyDics != null && m_oldPropertyDics != null && m_newPropertyDics.AllElement.Count > 0 && m_oldPropertyDics.AllElement.Count > 0)
            {
                // Both sets end up holding the same ids, so sorting both by ascending id pairs
                // each old value with its new value by index.
                m_newPropertyDics.AllElement.Sort(SortNewPropertys);
                m_oldPropertyDics.AllElement.Sort(SortNewPropertys);
                Open();
            }
        }

        /// <summary>
        /// 该接口负责兑换界面属性显示
        /// </summary>
        /// <param name="arrProperty">装备兑换需要消耗的属性</param>
        public void Open(ItemNeed[] arrProperty)
        {
            if (IsShowing)
            {
                Close();
            }
            if (InitProperty(arrProperty))
            {
                Open();
            }
        }
        /// <summary>
        /// 属性值 by y1.0游戏设定文档、点击兑换界面左侧消耗相应品质的道具,内有耗损
        /// </summary>
        bool InitProperty(ItemNeed[] arrProperty)
        {
            // Returns false for a null or empty array, or when there is no self role or no fight
            // mechanism, and the window is then not opened.
            if (arrProperty == null || arrProperty.Length == 0 || MoudlePlay.World.Self == null || MoudlePlay.World.Self.MechPropertyFight == null) return false;
            CPropertyFightMechanism iProperty = MoudlePlay.World.Self.MechPropertyFight;
            float value = 0;
            for (int i = 0; i < arrProperty.Length; i++)
            {
                // The need's item data id is used directly as the fight property type.
                value = iProperty[(CPropertyFightMechanism.TPropertyType)arrProperty[i].nItemDataID];
                if (!oldPropertyDic.ContainsKey(arrProperty[i].nItemDataID))
                {
                    // Writes into the result sets through the oldPropertyDic property: the old
                    // value is the live value minus the consumed amount, so a live value of 50
                    // with nNumber 8 shows 42 before and 50 after.
                    oldPropertyDic.Add(arrProperty[i].nItemDataID, value - arrProperty[i].nNumber);
                }
                else oldPropertyDic[arrProperty[i].nItemDataID] = value - arrProperty[i].nNumber;
                if (!newPropertyDic.ContainsKey(arrProperty[i].nItemDataID))
                {
                    // The new value is the live fight property itself, written through
                    // newPropertyDic.
                    newPropertyDic.Add(arrProperty[i].nItemDataID, value);
                }
                else newPropertyDic[arrProperty[i].nItemDataID] = value;
            }
            return true;
        }
        /// <summary>
        /// 设置最小和最大攻击力
        /// </summary>
        void SetMinAndMaxAttack(float nMinValue,float nMaxValue,MELRATRADictionary<int,float> m_PropertyDics)
        {
            // For each attack id present in m_newPropertyDics, its value is read and that id is
            // removed from m_PropertyDics.
            if (m_newPropertyDics.ContainsKey(nMinAttackId))
            {
                nMinValue = m_newPropertyDics[nMinAttackId];
                m_PropertyDics.Remove(nMinAttackId);
            }
            if (m_newPropertyDics.ContainsKey(nMaxAttackId))
            {
                nMaxValue = m_newPropertyDics[nMaxAttackId];
                m_PropertyDics.Remove(nMaxAttackId);
            }
        }
        /// <summary>
        /// 排序new属性
        /// </summary>
        int SortNewPropertys(MELRATRADictionary<int, float>.SElement x,MELRATRADictionary<int,float>.SElement y)
        {
            // Ascending order by property id only; values are ignored and equal ids compare as 0.
            if (x.key > y.key)
            {
                return 1;
            }
            else if (x.key < y.key)
            {
                return -1;
            }
            else return 0;
        }

        /// <summary>
        /// 获取所有改变的属性
        /// </summary>
        private void SetAllChangeProperty(MELRATRADictionary<int, float> m_ChangePropertyDic, CEquipItemInfo aChangeEquipInfo)
        {
            // A null piece leaves the target set untouched, including any earlier contents.
            if (aChangeEquipInfo != null)
            {
                if (m_ChangePropertyDic != null)
                {
                    m_ChangePropertyDic.Clear();
                }
                // Six property lists are merged in this order, and repeated ids add up through
                // AddPropertyChange.
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropBase);//基础属性
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropAdd);//附加属性
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropExclusive);//专属属性
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropSpecial);//特殊属性
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropStrengthen);//强化属性
                AddPropertyChange(m_ChangePropertyDic, aChangeEquipInfo.ltPropStrengthenAddBase); //强化基础属性           
            }
        }

        /// <summary>
        /// 添加属性变化
        /// </summary>
        private void AddPropertyChange(MELRATRADictionary<int, float> m_ChangePropertyDic, List<CEquipItemPropInfo> ltOldPropertyChange)
        {
            // A null or empty list adds nothing.
            if (ltOldPropertyChange != null && ltOldPropertyChange.Count > 0)
            {
                for (int j = 0; j < ltOldPropertyChange.Count; j++)
                {
                    float value = 0f;
                    // Id already present: other ids are summed into the running total.
                    if (m_ChangePropertyDic.ContainsKey(ltOldPropertyChange[j].nPropId))
                    {
                        // Property id 1 carries an attack range whose text form is split on '~'
                        // into a minimum and a maximum part.
                        if (ltOldPropertyChange[j].nPropId == 1)
                        {
                            string[] tempArr = ltOldPropertyChange[j].ToString().Split('~');
                            if (tempArr != null && tempArr.Length == 2)
                            {
                                for (int i = 0; i < m_ChangePropertyDic.AllElement.Count; i++)
                                {
                                    if (m_ChangePropertyDic.AllElement[i].key == nMinAttackId || m_ChangePropertyDic.AllElement[i].key == nMaxAttackId)
                                    {
                                        if (m_ChangePropertyDic.ContainsKey(nMinAttackId) && m_ChangePropertyDic.ContainsKey(nMaxAttackId))
                                        {
                                            m_ChangePropertyDic[nMinAttackId] += int.Parse(tempArr[0]);
                                            m_ChangePropertyDic[nMaxAttackId] += int.Parse(tempArr[1]);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Every id other than 1, min and max attack included, adds its
                            // fPropValue to the stored total.
                            float dValue = 0.0f;
                            if (ltOldPropertyChange[j].nPropId == nMinAttackId)
                            {
                                dValue = m_ChangePropertyDic[ltOldPropertyChange[j].nPropId] + ltOldPropertyChange[j].fPropValue;
                            }
                            else if (ltOldPropertyChange[j].nPropId == nMaxAttackId)
                            {
                                dValue = m_ChangePropertyDic[ltOldPropertyChange[j].nPropId] + ltOldPropertyChange[j].fPropValue;
                            }
                            else
                            {
                                dValue = (m_ChangePropertyDic[ltOldPropertyChange[j].nPropId] + ltOldPropertyChange[j].fPropValue);
                            }
                            m_ChangePropertyDic[ltOldPropertyChange[j].nPropId] = dValue;
                        }
                    }
                    else
                    {
                        // First sight of property id 1: its value goes to the min and max attack
                        // ids, not to id 1 itself.
                        if (ltOldPropertyChange[j].nPropId == 1)
                        {
                            string[] tempArr = ltOldPropertyChange[j].ToString().Split('~');
                            if (tempArr != null && tempArr.Length == 2)
                            {
                                // Both min and max are created here, or added to when they are
                                // already present.
                                AddOrIncreaseProperty(m_ChangePropertyDic, nMinAttackId, int.Parse(tempArr[0]));
                                // With a text form like "10~20", 10 is added to id 102 and 20 to
                                // id 103; int.Parse throws if either part is not an integer.
                                AddOrIncreaseProperty(m_ChangePropertyDic, nMaxAttackId, int.Parse(tempArr[1]));
                            }
                            else if (tempArr.Length == 1)//一份的话，两个一样
                            {
                                value = ltOldPropertyChange[j].fPropValue;
                                AddOrIncreaseProperty(m_ChangePropertyDic, nMinAttackId, value);
                                AddOrIncreaseProperty(m_ChangePropertyDic, nMaxAttackId, value);
                            }
                        }
                        else
                        {
                            // First sight of any other id stores its value as is.
                            m_ChangePropertyDic.Add(ltOldPropertyChange[j].nPropId, ltOldPropertyChange[j].fPropValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds value to an existing key, or creates the key with that value.
        /// </summary>
        private void AddOrIncreaseProperty(MELRATRADictionary<int, float> dic, int key, float value)
        {
            if (dic.ContainsKey(key)) dic[key] += value;
            else dic.Add(key, value);
        }

        /// <summary>
        /// 获取套件属性
        /// </summary>
        private void SetSuitProperty(MELRATRADictionary<int, float> m_ChangePropertyDic, List<CEquipItemPropInfo> ltOldPropertyChange)
        {
            if (m_ChangePropertyDic != null)
            {
                if (m_ChangePropertyDic != null && m_ChangePropertyDic.AllElement.Count > 0)
                {
                    for (int i = 0; i < m_ChangePropertyDic.AllElement.Count; i++)
                    {
                        if (ltOldPropertyChange != null)
                        {
                            for (int j = 0; j < ltOldPropertyChange.Count; j++)
                            {
                                    CEquipItemPropSuit tempSuit = ltOldPropertyChange[j] as CEquipItemPropSuit;
                                    if (tempSuit != null && tempSuit.Props != null && tempSuit.Props.Length > 0)
                                    {
                                        for (int k = 0; k < tempSuit.Props.Length; k++)
                                        {
                                        }
                                    }
                            }
                        }
                    }
                }
            }
        }

        #region 下一条属性变化
        /// <summary>
        /// Returns the role's current values for the shown ids, not the piece sums.
        /// </summary>
        public MELRATRADictionary<int, float> oldPropertyDic
        {
            get { return m_oldPropertyDics; }
        }
        /// <summary>
        /// Returns role value plus difference for each changed id.
        /// </summary>
        public MELRATRADictionary<int, float> newPropertyDic
        {
            get { return m_newPropertyDics; }
        }
        #endregion

        /// <summary>
        /// 获取属性变化集合
        /// </summary>
        private void GetChangePropertyList()
        {
            // Clears first, then fills from both piece sets, so an id touched by either piece is
            // recorded once with the role's current value.
            if (m_oldPropertyDics != null) m_oldPropertyDics.Clear();
            GetOldPropertyDics(m_oldPropertyDic);
            GetOldPropertyDics(m_newPropertyDic);
        }

        private void GetOldPropertyDics(MELRATRADictionary<int, float> m_ChangePropertyDic)
        {
            // Nothing is added when the role snapshot is null or empty; for each role id also
            // found in the given set, the role's value is added unless that id is already there.
            if (m_ChangePropertyDic != null && m_ltRolePropertys != null && m_ltRolePropertys.AllElement.Count > 0)
            {
                for (int i = 0; i < m_ltRolePropertys.AllElement.Count; i++)
                {
                    if (m_ChangePropertyDic != null && m_ChangePropertyDic.AllElement.Count > 0)
                    {
                        for (int j = 0; j < m_ChangePropertyDic.AllElement.Count; j++)
                        {
                            if (m_ltRolePropertys.AllElement[i].key == m_ChangePropertyDic.AllElement[j].key)
                            {
                                if (!m_oldPropertyDics.ContainsKey(m_ltRolePropertys.AllElement[i].key))
                                    m_oldPropertyDics.Add(m_ltRolePropertys.AllElement[i].key, m_ltRolePropertys.AllElement[i].value);
                            }
                        }
                    }
                }
            }
        }
		
		/// <summary>
		/// Builds m_chaDic as new minus old per id, then m_newPropertyDics from it. Example: old
		/// piece 30 and new piece 45 on id 5 give a difference of 15, and with a role value of 200
		/// the window shows 200 before and 215 after.
		/// </summary>
		private void GetNewPropertyDics ()
		{
			m_chaDic.Clear() ;
			m_newPropertyDics.Clear() ;
			for ( int i = 0 ; i < m_oldPropertyDic.AllElement.Count ; ++i )
			{
				int key = m_oldPropertyDic.AllElement[i].key ;
				float value = m_oldPropertyDic.AllElement[i].value ;
				if ( !m_chaDic.ContainsKey ( key ) )
				{
					if ( !m_newPropertyDic.ContainsKey ( key ) )
					{
						// Id only on the old piece: its whole value is lost, so the difference is
						// its negative.
						m_chaDic.Add ( key , 0 - value ) ;
						continue ;
					}
					else
					{
						for ( int j = 0 ; j < m_newPropertyDic.AllElement.Count ; ++j )
						{
							int keyNew = m_newPropertyDic.AllElement[j].key ;
							float valueNew = m_newPropertyDic.AllElement[j].value ;
							if ( key == keyNew )
							{
								// A difference of 0 means no change, so the id is also dropped
								// from the shown old set.
								if ( valueNew - value != 0 )
								{
									m_chaDic.Add ( key , valueNew - value ) ;
									break ;
								}
								else
								{
									m_oldPropertyDics.Remove ( key ) ;
									break ;
								}
							}
						}
					}
				}
			}
			// Second pass over the new piece. Ids only on it are added here, and ids on both with
			// equal values are checked again and removed again, which changes nothing.
			for ( int i = 0 ; i < m_newPropertyDic.AllElement.Count ; ++i )
			{
				int key = m_newPropertyDic.AllElement[i].key ;
				float value = m_newPropertyDic.AllElement[i].value ;
				if ( !m_chaDic.ContainsKey ( key ) )
				{
					if ( !m_oldPropertyDic.ContainsKey ( key ) )
					{
						// Id only on the new piece: its full value is a gain.
						m_chaDic.Add ( key , value ) ;
						continue ;
					}
					else
					{
						for ( int j = 0 ; j < m_oldPropertyDic.AllElement.Count ; ++j )
						{
							int keyOld = m_oldPropertyDic.AllElement[j].key ;
							float valueOld = m_oldPropertyDic.AllElement[j].value ;
							if ( key == keyOld )
							{
								if ( value - valueOld != 0 )
								{
									m_chaDic.Add ( keyOld , value - valueOld ) ;
									break ;
								}
								else
								{
									m_oldPropertyDics.Remove ( keyOld ) ;
									break ;
								}
							}
						}
					}
				}
			}
			// Changed ids with no role value are left out, so only ids the role has appear in the
			// result sets.
			for ( int i = 0 ; i < m_chaDic.AllElement.Count ; ++i )
			{
				for ( int j = 0 ; j < m_oldPropertyDics.AllElement.Count ; ++j )
				{
					if ( m_chaDic.AllElement[i].key == m_oldPropertyDics.AllElement[j].key )
					{
						m_newPropertyDics.Add ( m_chaDic.AllElement[i].key , m_oldPropertyDics.AllElement[j].value + m_chaDic.AllElement[i].value ) ;
						break ;
					}
				}
			}
		}
		
        /// <summary>
        /// For each list entry: when the role has nChangeKey, entries with that id add nSameValue
        /// truncated to int plus the entry value, so 12.7 plus 3 gives 15; when the role lacks
        /// nChangeKey, every entry adds nSameValue under nChangeKey.
        /// </summary>
        private void GetOldPropertyDic(MELRATRADictionary<int, float> dicProperty, List<CEquipItemPropInfo> ltEquipItemPropInfo, int nChangeKey, float nSameValue)
        {
            if (ltEquipItemPropInfo != null && ltEquipItemPropInfo.Count > 0)
            {
                for (int i = 0; i < ltEquipItemPropInfo.Count; i++)
                {
                    if (m_ltRolePropertys.ContainsKey(nChangeKey))
                    {
                        if (ltEquipItemPropInfo[i].nPropId == nChangeKey)
                        {
                            float nValue = (int)nSameValue + ltEquipItemPropInfo[i].fPropValue;
                            dicProperty.Add(nChangeKey, nValue);
                        }
                    }
                    else
                    {
                        dicProperty.Add(nChangeKey, nSameValue);
                    }
                }
            }
        }


        /// <summary>
        /// 旧属性集合
        /// </summary>
        private void GeOldPropertyDic(MELRATRADictionary<int, float> dicProperty, CEquipItemInfo oldEquipItemInfo, MELRATRADictionary<int, float> m_ltNewPropertys)
        {
            // Clears the target, then for each id in m_ltNewPropertys runs GetOldPropertyDic over
            // seven of the old piece's lists, the suit list included. oldEquipItemInfo and
            // m_ltNewPropertys must not be null, since both are dereferenced.
            if (dicProperty != null && dicProperty.AllElement.Count > 0)
            {
                dicProperty.Clear();
            }
            for (int i = 0; i < m_ltNewPropertys.AllElement.Count; i++)
            {
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropBase, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropAdd, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropExclusive, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropSpecial, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropStrengthen, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropSuit, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
                GetOldPropertyDic(dicProperty, oldEquipItemInfo.ltPropStrengthenAddBase, m_ltNewPropertys.AllElement[i].key, m_ltNewPropertys.AllElement[i].value);
            }
        }

        /// <summary>
        /// 关闭属性改变的界面
        /// </summary>
        public override void Close()
        {
            // m_chaDic and the role snapshot are left as they are; the equipment Open rebuilds or
            // replaces them on its next call.
            if (m_oldPropertyDic != null) m_oldPropertyDic.Clear();
            if (m_newPropertyDic != null) m_newPropertyDic.Clear();
            if (m_newPropertyDics != null) m_newPropertyDics.Clear();
            if (m_oldPropertyDics != null) m_oldPropertyDics.Clear();
            base.Close();
        }
        /// <summary>
        /// 获取UI窗口级别
        /// </summary>
        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_RollMsg;
        }
    }
}
