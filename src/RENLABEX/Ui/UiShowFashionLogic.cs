/*
 * Builds and opens the recharge-window preview for a shop item or a wing, and then builds the
 * avatar that the preview shows. Open or OpenWing records which item or wing is shown and for
 * which sex and career, clears both cached templates, and opens the window only if the chosen
 * template passes the show checks. The lazy ItemTempLate and WingTempData getters read those ids
 * from the data tables. InitTheAvatarData then combines the item template, the career's role
 * defaults and the fashion and weapon tables into a CAvatar.
 */
namespace RENLABEX.Ui
{
	using Game;
	using Data;
	using LiteExtra;

	public class UiShowFashionLogic : BomberUiLogicBase
    {
        private const string const_strPathUi = "Assets/Source_UI/UISource/Source_Prefab/package_ui_RechargeWindow/ui_Recharge_ShowWindow.prefab";

        private readonly CMoudlePlay m_aMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }

        public UiShowFashionLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Item table key for the previewed item. OpenWing sets it to 0.
        /// </summary>
        private int nItemModelId;

        /// <summary>
        /// Wing table key taken from MallData.show_id. Open sets it to 0.
        /// </summary>
        private int nWingDataID;

        private E_Sex eSex;

        private int nCareer;

        private ItemBaseData aItemData;
        /// <summary>
        /// Looks the item up on first access and caches it. A failed lookup leaves the cache null,
        /// so the next access tries again.
        /// </summary>
        public ItemBaseData ItemTempLate
        {
            get
            {
                if (null == aItemData)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(nItemModelId, out aItemData);
                }
                return aItemData;
            }
        }

        private WingsData aWingData;
        public WingsData WingTempData
        {
            get
            {
                if (null == aWingData)
                {
                    AData<WingsData>.Dict.TryGetValue(nWingDataID, out aWingData);
                }
                return aWingData;
            }
        }

        /// <summary>
        /// Closes any preview that is showing before reusing the fields. Both caches are cleared so
        /// the getters reload for the new id. Sex and career are stored, and the window opens, only
        /// when the item is a special, waist-appearance, weapon-fashion or mount item.
        /// </summary>
        public void Open(int nItemID, E_Sex _eSex,int _nCareer)
        {
            if (IsShowing)
            {
                Close();
            }
            this.nItemModelId = nItemID;
            nWingDataID = 0;
            aWingData = null;
            aItemData = null;
            if (IsShopItemCanShow(ItemTempLate)
                ||IsShopItemMountsCanShow(ItemTempLate))
            {
                this.eSex = _eSex;
                this.nCareer = _nCareer;
                Open();
            }
        }

        /// <summary>
        /// Clears the item id so ItemTempLate no longer points at an earlier item. The window opens
        /// only if show_id resolves to a WingsData row.
        /// </summary>
        public void OpenWing(MallData nWingID, E_Sex _eSex,int _nCareer)
        {
            if (IsShowing)
            {
                Close();
            }
            nItemModelId = 0;
            nWingDataID = nWingID.show_id;
            aWingData = null;
            aItemData = null;
            if (null != WingTempData)
            {
                this.eSex = _eSex;
                this.nCareer = _nCareer;
                Open();
            }
        }

        public static bool IsShopItemCanShow(ItemBaseData ItemTempLate)
		{
			if (null != ItemTempLate) {
				if( ItemTempLate.type == (int)EItemType.E_Sepcial 
				    || ItemTempLate.type == (int)EItemType.E_WaistAppearance 
				    || ItemTempLate.type == (int)EItemType.E_WeapFashtion )
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsShopItemMountsCanShow(ItemBaseData ItemTempLate)
		{
			if (null != ItemTempLate) {
				if( ItemTempLate.type == (int)EItemType.E_MountItem)
				{
					return true;
				}
			}
			return false;
		}

        /// <summary>
        /// A mall entry counts as a showable wing only when fragment_types equals 1. A null entry
        /// returns false.
        /// </summary>
        public static bool IsShopItemWingCanShow(MallData mallData)
        {
            if (null!= mallData)
            {
                if (mallData.fragment_types == 1)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 打开
        /// </summary>
        public void Open(int nItemId)
        {
            this.Open(nItemId, MoudlePlay.RoleInfo.Sex, MoudlePlay.RoleInfo.JobID);
        }

        public void OpenWing(MallData nWingData)
        {
            this.OpenWing(nWingData, MoudlePlay.RoleInfo.Sex, MoudlePlay.RoleInfo.JobID);
        }

        public override void Open()
        {
            // Registers the prefab before base.Open so the window's resource is requested along
            // with the open.
            AddNeedResources(const_strPathUi, TUiResourceType.EUi);

            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }

		/// <summary>
		/// Needs ItemTempLate to be set, because para3 is converted straight away. para3 becomes an
		/// ItemNeed array of career-and-number pairs.
		/// </summary>
		public CAvatar InitTheAvatarData()
		{
			int nShowCarrer = this.nCareer;
			E_Sex eShowSex = this.eSex;
			CAvatar aAvatar = new CAvatar();

			RoleBase aTempRoleBase;
            object pTemp = null;
            var convert = new ItemBaseData.ComvertyNeedRefineNumerPropperty();
            convert.To(ItemTempLate.para3, out pTemp);
            var nShopInfo = pTemp as ItemNeed[];
            int nShowNumber = 0;
            // Picks the number whose nItemDataID equals the stored career. For example, with
            // entries {2,501} and {3,502} and career 3, nShowNumber becomes 502.
            if (nShopInfo != null)
            {
                for (int i = 0; i < nShopInfo.Length; i++)
                {
                    if (nShopInfo[i] != null && nShopInfo[i].nItemDataID == nCareer)
                    {
                        nShowNumber = nShopInfo[i].nNumber;
                        break;
                    }
                }
                // With no non-zero match, the first entry's number is used and its career replaces
                // the shown career, so the role defaults come from that career.
                if (nShowNumber == 0 && nShopInfo.Length != 0)
                {
                    if (nShopInfo[0] != null)
                    {
                        nShowNumber = nShopInfo[0].nNumber;
                        nShowCarrer = nShopInfo[0].nItemDataID;
                    }
                }
            }

            // With no RoleBase for the career, the returned avatar has neither a body nor a weapon
            // set.
            if (AData<RoleBase>.Dict.TryGetValue(nShowCarrer, out aTempRoleBase))
            {
                CAvatarPart aBodyPart = null;
				// The default body is the career's first outfit. Girls use the first female outfit
				// instead when one exists.
				int nBodyID = aTempRoleBase.guise_clothes[0].theClothesID;
				if (eShowSex == E_Sex.E_Sex_Girl
					&& null != aTempRoleBase.guise_clothes_w
					&& aTempRoleBase.guise_clothes_w.Length > 0
					&& null != aTempRoleBase.guise_clothes_w[0])
				{
					nBodyID = aTempRoleBase.guise_clothes_w[0].theClothesID;
				}
				int nWeaponID = aTempRoleBase.guise_weapon[0];
				// A non-zero number replaces the default weapon for weapon fashions, or the
				// default body for special items. Other item types keep the defaults.
				if (nShowNumber != 0)
				{
					switch ((EItemType)ItemTempLate.type)
					{
						case EItemType.E_WeapFashtion:
							{			
								nWeaponID = nShowNumber;
								// The fashion weapon is shown on the player's current body only
								// when the weapon belongs to the player's own profession.
								// Otherwise a body is built below.
								if (null != MoudlePlay.World.Self)
								{
									WeaponData aTempWeaponData = null;
									if (AData<WeaponData>.Dict.TryGetValue(nWeaponID, out aTempWeaponData) && null != aTempWeaponData && aTempWeaponData.profession == MoudlePlay.RoleInfo.JobID)
									{//判断是不是 武器的时装
										aBodyPart = MoudlePlay.World.Self.ModelComponent.Avatar.aBody;
									}
								}
								break;
							}
               			case EItemType.E_Sepcial:
				            {
				                nBodyID = nShowNumber;
				                break;
				            }
					}
				}
				// The new body is filled from FashionData. Its first two tone_initial entries
				// become the part ids when present. If nBodyID has no FashionData row, the part
				// keeps only its type.
				if (null == aBodyPart)
				{
					aBodyPart = new CAvatarPart();
					aBodyPart.thePart_Type = TheAvatarType.Body;
					if (eShowSex == E_Sex.E_Sex_Girl)
					{
						FashionData aFashionData;
						if (AData<FashionData>.Dict.TryGetValue(nBodyID, out aFashionData))
						{
							aBodyPart.m_nAcatarID = nBodyID;
							if (null != aFashionData.tone_initial)
							{
								if (1 <= aFashionData.tone_initial.Length)
								{
									aBodyPart.ThePart_1_ID = aFashionData.tone_initial[0];
								}
								if (2 <= aFashionData.tone_initial.Length)
								{
									aBodyPart.ThePart_2_ID = aFashionData.tone_initial[1];
								}
							}
						}
					}
					else
					{
						FashionData aFashionData;
						if (AData<FashionData>.Dict.TryGetValue(nBodyID, out aFashionData))
						{
							aBodyPart.m_nAcatarID = nBodyID;
							if (null != aFashionData.tone_initial)
							{
								if (1 <= aFashionData.tone_initial.Length)
								{
									aBodyPart.ThePart_1_ID = aFashionData.tone_initial[0];
								}
								if (2 <= aFashionData.tone_initial.Length)
								{
									aBodyPart.ThePart_2_ID = aFashionData.tone_initial[1];
								}
							}
						}
					}
				}

				aAvatar.aBody = aBodyPart;
				CAvatarPart aWeaponPart = new CAvatarPart();
				aWeaponPart.thePart_Type = TheAvatarType.Weapon;
                // The weapon id is the fallback look id, used when the weapon has no WeaponData
                // row.
                aWeaponPart.m_nAcatarID = nWeaponID;
				WeaponData aTempWeaponData2;
				if (AData<WeaponData>.Dict.TryGetValue(nWeaponID, out aTempWeaponData2))
				{
					// Sex-specific weapons, and neutral weapons shown on a boy, use
					// outlook_param[0]. A neutral weapon shown on a girl uses outlook_param[1].
					if (aTempWeaponData2.sex == (int)E_Sex.E_Sex_Boy) 
					{
						aWeaponPart.m_nAcatarID = aTempWeaponData2.outlook_param[0];
					} 
					else if (aTempWeaponData2.sex == (int)E_Sex.E_Sex_Girl)
					{
						aWeaponPart.m_nAcatarID = aTempWeaponData2.outlook_param[0];
					}
					else if(eShowSex == E_Sex.E_Sex_Boy)
					{
						aWeaponPart.m_nAcatarID = aTempWeaponData2.outlook_param[0];
					}
                    else
                    {
                        aWeaponPart.m_nAcatarID = aTempWeaponData2.outlook_param[1];
                    }
                    
				}
				aAvatar.ltWeapons = aWeaponPart;
            }
            return aAvatar;
		}
    }
}
