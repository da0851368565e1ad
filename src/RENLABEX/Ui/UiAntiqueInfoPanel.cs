/*
 * Fills an antique detail panel from the item's table data and its appraisal state, and switches
 * markers, progress bars and roots to match. Init is the only entry point. It first hides every
 * marker through SetAntiqueDefault and resets bars, roots, mask, incomplete root and property
 * button through SetAntiqueProgressBar. It then writes category, type and collection bonus from
 * lookups keyed by the item data. If no antique info is given, or the info is unauthenticated, the
 * remaining labels get placeholder text, both bars show appraisal points, and Init returns early.
 * Otherwise each field is filled from the visible info, and fakes get their own values, colour
 * markup and per-field markers from two position-indexed lists.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// Detail panel for one antique: fills category, type, collection bonus, age, era, texture,
	/// style, integrity and rarity labels, and switches real/fake markers and progress bars.
	/// </summary>
	public class UiAntiqueInfoPanel : NGUIPanelBase
	{
        /// <summary>
        /// Written only when item data is passed to Init: either the property text plus its value,
        /// or the placeholder text when any lookup along the way fails.
        /// </summary>
        [SerializeField, Tooltip("收藏属性")]
        private UILabel m_aAntiqueCollectPropertyLabel;

        [SerializeField, Tooltip("品质")]
        private UILabel m_aAntiqueCategoryLabel;

        [SerializeField, Tooltip("分类")]
        private UILabel m_aAntiqueTypeLabel;

        /// <summary>
        /// Receives a "min~max" year range once authenticated, or the placeholder text while
        /// unauthenticated or when no antique info is given.
        /// </summary>
        [SerializeField, Tooltip("年份")]
        private UILabel m_aAntiqueAgeLabel;

        /// <summary>
        /// Receives the dynasty name and the age name joined by "·".
        /// </summary>
        [SerializeField, Tooltip("朝代")]
        private UILabel m_aAntiqueDynastyLabel;

        [SerializeField, Tooltip("质地")]
        private UILabel m_aAntiqueTextureLabel;

        [SerializeField, Tooltip("样式")]
        private UILabel m_aAntiqueStyleLabel;

        /// <summary>
        /// Receives the text that GetAntiqueCompletion returns for the visible integrity value.
        /// </summary>
        [SerializeField, Tooltip("完整度")]
        private UILabel m_aAntiqueIntegrityLabel;

        /// <summary>
        /// Text comes from AntiqueValuableData. Fakes always use entry 5, while genuine pieces use
        /// their own rarity id.
        /// </summary>
        [SerializeField, Tooltip("稀有度")]
        private UILabel m_aAntiqueRareLabel;

        /// <summary>
        /// Shown only on the unauthenticated or missing-info path; SetAntiqueProgressBar hides it
        /// at the start of every Init.
        /// </summary>
        [SerializeField, Tooltip("遮罩")]
        private Transform m_traMarkRoot;

        /// <summary>
        /// Shown only when nRealOrFake is 0. Both roots are hidden at the start of every Init.
        /// </summary>
        [SerializeField, Tooltip("真品root")]
        private Transform m_traRealRoot;

        /// <summary>
        /// Shown only when nRealOrFake is 1.
        /// </summary>
        [SerializeField, Tooltip("赝品root")]
        private Transform m_traFakeRoot;

        /// <summary>
        /// Made visible only on the unauthenticated or missing-info path. On the detailed path it
        /// stays hidden by the reset.
        /// </summary>
        [SerializeField, Tooltip("真品进度条")]
        private UIProgressBar m_traRealProgressBar;

        [SerializeField, Tooltip("赝品进度条")]
        private UIProgressBar m_traFakeProgressBar;

        /// <summary>
        /// Visible only together with the progress bars and the mask on the unauthenticated or
        /// missing-info path.
        /// </summary>
        [SerializeField, Tooltip("未鉴定完成root")]
        private Transform m_traInCompeleRoot;

        /// <summary>
        /// Visible after the reset, and hidden again only on the unauthenticated or missing-info
        /// path.
        /// </summary>
        [SerializeField, Tooltip("属性的隐藏")]
        private GameObject m_BtnAntiqueProperty;

        /// <summary>
        /// Entries are turned on by position, so the order set in the inspector must match the
        /// field positions Init uses. Every entry, including unused positions, is hidden first by
        /// SetAntiqueDefault.
        /// </summary>
        [SerializeField, Tooltip("赝品列表")]
        private List<Transform> m_traFakeListRoot = new List<Transform>();

        /// <summary>
        /// Only positions 2 to 4 are ever enabled, and only for fakes. Lower positions are only
        /// ever hidden.
        /// </summary>
        [SerializeField, Tooltip("真品列表")]
        private List<Transform> m_traRealListRoot = new List<Transform>();

        /// <summary>
        /// Only the unauthenticated or missing-info path sets this and m_uiUnAuthenticate. Neither
        /// reset method touches them.
        /// </summary>
        [SerializeField, Tooltip("未获取")]
        private GameObject m_uiUnObtain;

        [SerializeField, Tooltip("未鉴定")]
        private GameObject m_uiUnAuthenticate;

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="AntiqueItemInfo">古董信息</param>
        /// <param name="aItemData">物品信息</param>
        /// <param name="bShowObtain">是否显示获取</param>
        public void Init(RENLABEX.Game.CAntiqueItemInfo AntiqueItemInfo, RENLABEX.Data.ItemBaseData aItemData = null, bool bShowObtain = false)
        {
            // Both reset calls run first so that no markers or bars from a previously shown
            // antique stay visible when this one shows fewer.
            base.Init();

            // Runs before anything below, because the rest of Init only switches markers on and
            // never off. Without it, markers from an earlier fake would remain.
            SetAntiqueDefault();

			// Leaves the property button visible and hides the bars, both roots, the mask and the
			// incomplete root. The unauthenticated branch later reverses each of these.
			SetAntiqueProgressBar();

			//如果存在物品信息
			if (null != aItemData)
			{
                // The item-data lookups run on every path, including unauthenticated or missing
                // antique info, so category, type and bonus can show while other fields show
                // placeholders. With null aItemData this call does not write these three labels.
                AntiqueBaseData aBaseInfo = null;
                // para4 of the item data is the key into AntiqueBaseData; a missing key leaves
                // category, type and bonus labels untouched.
                AntiqueBaseData.Dict.TryGetValue(aItemData.para4,out aBaseInfo);
				if (null != aBaseInfo)
				{
					if (null != this.m_aAntiqueCategoryLabel)
					{
						//品质
                        AntiqueCategoryData aCatagoryData = null;
                        // A category id missing from the table leaves the label's current text in
                        // place.
                        AntiqueCategoryData.Dict.TryGetValue(aBaseInfo.nCataGoryID,out aCatagoryData);
						if (null != aCatagoryData)
						{
						    m_aAntiqueCategoryLabel.text = aCatagoryData.name_id;
						}
					}

					if (null != this.m_aAntiqueTypeLabel)
					{
						//分类
                        AntiqueTypeData aTypeData = null;
                        AntiqueTypeData.Dict.TryGetValue(aBaseInfo.nTypeID,out aTypeData);
						if (null != aTypeData)
						{
							// Type names go through CTools.GetTextByTxtData, while category
							// name_id is assigned directly.
							m_aAntiqueTypeLabel.text = CTools.GetTextByTxtData(aTypeData.name_id);
						}
					}


                    if (m_aAntiqueCollectPropertyLabel != null)
                    {
                        AntiqueCollectionData aAntiqueCollectData = null;
                        bool isShow = false;
                        // para6 selects the collection entry; only the first prop_add element is
                        // shown, formatted as property text plus " +value".
                        if (AntiqueCollectionData.Dict.TryGetValue(aItemData.para6, out aAntiqueCollectData))
                        {
                            // The checks cover the entry, the prop_add array, its length and its
                            // first element in turn. Any failure leaves isShow false and leads to
                            // the placeholder below.
                            if (aAntiqueCollectData != null && aAntiqueCollectData.prop_add != null && aAntiqueCollectData.prop_add.Length > 0 && aAntiqueCollectData.prop_add[0] != null)
                            {
                                PropertyData aPropData = null;
                                if (PropertyData.Dict.TryGetValue(aAntiqueCollectData.prop_add[0].nPropId, out aPropData))
                                {
                                    if (aPropData != null)
                                    {

                                        // Example: a clt_show of "Luck" and an nPropAddValue of 15
                                        // give "Luck +15".
                                        int nPropValue = aAntiqueCollectData.prop_add[0].nPropAddValue;

                                        m_aAntiqueCollectPropertyLabel.text = aPropData.clt_show + " +" + nPropValue;
                                        isShow = true;
                                    }
                                }
                            }


                        }
                        // Any missing link in the lookup chain falls back to the same placeholder
                        // text used for unknown fields.
                        if (!isShow)
                        {
                            m_aAntiqueCollectPropertyLabel.text = CTools.GetTextByStrID(90150310);
                        }
                    }
				}
			}

            //如果没有古董信息
            if (null == AntiqueItemInfo || (null != AntiqueItemInfo && null != AntiqueItemInfo.VislbleDegressInfo && AntiqueItemInfo.VislbleDegressInfo.nComplateState == (int)E_AntiqueComplateState.EACS_UnAuthenticate))
            {
                // This branch runs when the info is null or when its VislbleDegressInfo reports
                // EACS_UnAuthenticate. Info whose VislbleDegressInfo is null goes on to the
                // detailed path instead.
                if (null != this.m_aAntiqueAgeLabel)
                {
                    m_aAntiqueAgeLabel.text = CTools.GetTextByStrID(90150310); 
                }

                if (null != this.m_aAntiqueDynastyLabel)
                {
                    m_aAntiqueDynastyLabel.text = CTools.GetTextByStrID(90150310); 
                }

                if (null != this.m_aAntiqueTextureLabel)
                {
                    m_aAntiqueTextureLabel.text = CTools.GetTextByStrID(90150310); 
                }

                if (null != this.m_aAntiqueIntegrityLabel)
                {
                    m_aAntiqueIntegrityLabel.text = CTools.GetTextByStrID(90150310); 
                }

                if (null != this.m_aAntiqueRareLabel)
                {
                    m_aAntiqueRareLabel.text = CTools.GetTextByStrID(90150310); 
                }

                if (m_traRealProgressBar != null)
                {
                    float fCurrentPoint = 0;
                    m_traRealProgressBar.gameObject.SetActive(true);
                    // A non-null AntiqueItemInfo can only reach this point through the second half
                    // of the condition above, so VislbleDegressInfo is non-null here.
                    if (AntiqueItemInfo != null)
                    {
                        // Progress is the point value over tureRateMax; both bars share
                        // tureRateMax as their denominator, e.g. 30 / 100 gives 0.3.
                        fCurrentPoint = AntiqueItemInfo.VislbleDegressInfo.nRealValue;
                        // fCurrentPoint is a float, so the division is done in floating point and
                        // does not truncate. An nRealValue of 30 over a tureRateMax of 100 gives
                        // 0.3, not 0.
                        m_traRealProgressBar.value = fCurrentPoint / AntiqueItemInfo.AntiqueBaseData.tureRateMax;
                    }
                    else
                    {
                        m_traRealProgressBar.value = 0;
                    }
                }

                if (m_traFakeProgressBar != null)
                {
                    float fCurrentPoint = 0;
                    m_traFakeProgressBar.gameObject.SetActive(true);
                    if (AntiqueItemInfo != null)
                    {
                        // The fake bar uses the same denominator, e.g. 45 over 100 gives 0.45. The
                        // two bar values are computed independently of each other.
                        fCurrentPoint = AntiqueItemInfo.VislbleDegressInfo.nFakeValue;
                        m_traFakeProgressBar.value = fCurrentPoint / AntiqueItemInfo.AntiqueBaseData.tureRateMax;
                    }
                    else
                    {
                        m_traFakeProgressBar.value = 0;
                    }
                }
                if (m_traMarkRoot != null)
                {
                    // Together with the next few calls, this reverses what SetAntiqueProgressBar
                    // did: it shows the mask, bars and incomplete root and hides the property
                    // button.
                    m_traMarkRoot.gameObject.SetActive(true);
                }

                CommonDesigner.SetObjectVisable(m_BtnAntiqueProperty, false);

                // bShowObtain chooses which of the two mutually exclusive notices appears: not
                // obtained or not authenticated.
                CommonDesigner.SetObjectVisable(m_uiUnAuthenticate,!bShowObtain);
                CommonDesigner.SetObjectVisable(m_uiUnObtain, bShowObtain);

                if (m_traInCompeleRoot != null)
                {
                    m_traInCompeleRoot.gameObject.SetActive(true);
                }

                // Returning here skips every visible-info field and both roots, so the roots stay
                // hidden from the reset.
                return;
            }
            // Unreachable for null after the branch above returns, but it keeps the later
            // dereferences guarded.
            if (AntiqueItemInfo == null)
            {
                return;
            }
			// VisibleInfo is a different member from VislbleDegressInfo checked above. When it is
			// null, the field labels keep their current text and neither root is shown.
			CAntiqueVisibleInfo visibleInfo = AntiqueItemInfo.VisibleInfo;
            if (visibleInfo == null)
            {
                return;
            }

            // NGUI colour markup: "[rrggbb]text[-]" tints the enclosed text and then restores the
            // previous colour.
            string strRealTextFormat1 = "[1ff634]{0}[-]";//真品绿字信息
            // Both formats take a single argument. The green one is used for the texture, style
            // and integrity of fakes; the grey one for their age, dynasty and rarity.
            string strFakeTextFormat = "[a3a6b9]{0}[-]";//赝品白字
		    if (null != this.m_aAntiqueAgeLabel)
		    {
			    //年份
			    string strBegin = string.Empty;
			    // Both ends start empty. If either year object is missing, the label is not
			    // written at all.
			    string strEnd = string.Empty;

			    // nRealOrFake == 1 marks a fake: the fake's displayed values are used and their
			    // markers enabled; 0 marks a genuine piece.
			    if (1 == AntiqueItemInfo.nRealOrFake)
			    {
				    // Fakes read the m_nFake* year objects and every other nRealOrFake value reads
				    // m_nMinYears/m_nMaxYears, because each check compares against 1 only.
				    if (null != visibleInfo.m_nFakeMinYears && null != visibleInfo.m_nFakeMaxYears)
				    {
					    // Negative years are shown as their absolute value with a localized era
					    // text; in English that text follows the end year only, while other
					    // languages put it in front of both ends.
					    if (visibleInfo.m_nFakeMinYears.year_int < 0)
					    {
                            // Example in English: min -221 and max -206 give "221~206 " followed
                            // by the era text. In other languages the era text goes before each
                            // number. With min -500 and max 200, English shows "500~200" with no
                            // era text, because only a negative end adds it.
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                strBegin = Mathf.Abs(visibleInfo.m_nFakeMinYears.year_int).ToString();
                            }
                            else
                            {
                                strBegin = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMinYears.year_int);
                            }
					    }
					    else
					    {
						    strBegin = visibleInfo.m_nFakeMinYears.year_int.ToString();
					    }


					    if (visibleInfo.m_nFakeMaxYears.year_int < 0)
					    {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                strEnd = Mathf.Abs(visibleInfo.m_nFakeMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                            }
                            else
                            {
                                strEnd = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nFakeMaxYears.year_int);
                            }
					    }
					    else
					    {
						    strEnd = visibleInfo.m_nFakeMaxYears.year_int.ToString();
					    }

						// The fake range is wrapped in grey markup. The genuine range further down
						// is assigned without any markup.
						m_aAntiqueAgeLabel.text = string.Format(strFakeTextFormat, strBegin + "~" + strEnd);
                        
                        // Fake markers are indexed by field: 0 age, 1 era, 5 rarity; the Count
                        // checks tolerate shorter lists.
                        if (m_traFakeListRoot != null && m_traFakeListRoot.Count > 0)
                        {
                            // The age marker is enabled only when both fake year objects exist,
                            // unlike the dynasty and rarity markers.
                            if (m_traFakeListRoot[0] != null)
                            {
                                m_traFakeListRoot[0].gameObject.SetActive(true);
                            }
                        }
				    }
			    }
			    else
			    {
				    if (null != visibleInfo.m_nMinYears && null != visibleInfo.m_nMaxYears)
				    {
					    if (visibleInfo.m_nMinYears.year_int < 0)
					    {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                strBegin = Mathf.Abs(visibleInfo.m_nMinYears.year_int).ToString();
                            }
                            else
                            {
                                strBegin = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMinYears.year_int);
                            }
					    }
					    else
					    {
						    strBegin = visibleInfo.m_nMinYears.year_int.ToString();
					    }

					    if (visibleInfo.m_nMaxYears.year_int < 0)
					    {
                            if (CGameMaster.Instance.CurLanguage == E_Language.E_English)
                            {
                                strEnd = Mathf.Abs(visibleInfo.m_nMaxYears.year_int) + " " + CTools.GetTextByStrID(90091355);
                            }
                            else
                            {
                                strEnd = CTools.GetTextByStrID(90091355) + Mathf.Abs(visibleInfo.m_nMaxYears.year_int);
                            }
					    }
					    else
					    {
						    strEnd = visibleInfo.m_nMaxYears.year_int.ToString();
					    }

						m_aAntiqueAgeLabel.text = strBegin + "~" + strEnd;
				    }
			    }
		    }

            if (null != this.m_aAntiqueDynastyLabel)
            {
                //朝代
                if (1 == AntiqueItemInfo.nRealOrFake)
                {
                    if (null != visibleInfo.m_nFakeDynasty && null != visibleInfo.m_FakeAge)
                    {
                        // The dynasty goes through name_id.Txt, while the age's name_id is
                        // concatenated directly.
                        m_aAntiqueDynastyLabel.text = string.Format(strFakeTextFormat, visibleInfo.m_nFakeDynasty.name_id.Txt + "·" + visibleInfo.m_FakeAge.name_id);
                    }
                    // Enabled for every fake, even when the fake dynasty or age is missing and the
                    // label was not written.
                    if (m_traFakeListRoot != null && m_traFakeListRoot.Count > 1)
                    {
                        if (m_traFakeListRoot[1] != null)
                        {
                            m_traFakeListRoot[1].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    if (null != visibleInfo.m_nDynasty && null != visibleInfo.m_nAge)
                    {
                        m_aAntiqueDynastyLabel.text = visibleInfo.m_nDynasty.name_id.Txt + "·" + visibleInfo.m_nAge.name_id;
                    }
                }
            }

            if (null != this.m_aAntiqueTextureLabel)
            {
                //质地
                if (null != visibleInfo.m_nTexture)
                {
                    if (1 == AntiqueItemInfo.nRealOrFake)
                    {
                        // The texture marker depends on m_nTexture being non-null. The integrity
                        // marker has no such condition.
                        m_aAntiqueTextureLabel.text = string.Format(strRealTextFormat1, visibleInfo.m_nTexture.name_id);
                        // On a fake, texture, style and integrity are drawn green and flagged in
                        // the real list (indices 2, 3, 4).
                        if (m_traRealListRoot != null && m_traRealListRoot.Count > 2)
                        {
                            if (m_traRealListRoot[2] != null)
                            {
                                m_traRealListRoot[2].gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        m_aAntiqueTextureLabel.text = visibleInfo.m_nTexture.name_id;
                        
                    }
                }
            }
            
            if(null != this.m_aAntiqueStyleLabel)
            {
                //样式
                if (null != visibleInfo.m_nStyle)
                {
                    if (1 == AntiqueItemInfo.nRealOrFake)
                    {
                        // Same pattern as texture: green markup plus real-list position 3, and
                        // only when m_nStyle is non-null.
                        m_aAntiqueStyleLabel.text = string.Format(strRealTextFormat1, visibleInfo.m_nStyle.name_id);
                        if (m_traRealListRoot != null && m_traRealListRoot.Count > 3)
                        {
                            if (m_traRealListRoot[3] != null)
                            {
                                m_traRealListRoot[3].gameObject.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        m_aAntiqueStyleLabel.text = visibleInfo.m_nStyle.name_id;
                    }
                }
            }

            if (null != this.m_aAntiqueIntegrityLabel)
            {
                //完整度
                if (1 == AntiqueItemInfo.nRealOrFake)
                {
                    // For a fake, the completion text is wrapped in green and position 4 is
                    // enabled unconditionally.
                    m_aAntiqueIntegrityLabel.text = string.Format(strRealTextFormat1, AntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity));
                    if (m_traRealListRoot != null && m_traRealListRoot.Count > 4)
                    {
                        if (m_traRealListRoot[4] != null)
                        {
                            m_traRealListRoot[4].gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    m_aAntiqueIntegrityLabel.text = AntiqueItemInfo.GetAntiqueCompletion(visibleInfo.m_fIntegrity);
                }
            }

		    if (null != this.m_aAntiqueRareLabel)
		    {
			    //稀有度
			    int nRare = 5;

			    if (1 == AntiqueItemInfo.nRealOrFake)
			    {
				    nRare = 5;
                    AntiqueValuableData aValuableData = null;
                    AntiqueValuableData.Dict.TryGetValue(nRare, out aValuableData);
				    if (null != aValuableData)
				    {
					    m_aAntiqueRareLabel.text = string.Format(strFakeTextFormat,aValuableData.name);
				    }
                    // Enabled for every fake, even if entry 5 is missing from AntiqueValuableData.
                    if (m_traFakeListRoot != null && m_traFakeListRoot.Count > 5)
                    {
                        if (m_traFakeListRoot[5] != null)
                        {
                            m_traFakeListRoot[5].gameObject.SetActive(true);
                        }
                    }
			    }
			    else
			    {
				    // A rarity id missing from the table leaves the label's current text in place.
				    nRare = visibleInfo.m_nRarityId;
                    AntiqueValuableData aValuableData = null;
                    AntiqueValuableData.Dict.TryGetValue(nRare, out aValuableData);
				    if (null != aValuableData)
				    {
					    m_aAntiqueRareLabel.text = aValuableData.name;
				    }
			    }

		    }

            // The real and fake roots were hidden by SetAntiqueProgressBar, so only the matching
            // one is shown here.
            if (null != this.m_traRealRoot)
            {
                // Any nRealOrFake other than 0 or 1 shows neither root, although the labels above
                // treat such values as genuine.
                if (0 == AntiqueItemInfo.nRealOrFake)
                {
                    this.m_traRealRoot.gameObject.SetActive(true);
                }
            }


            if (null != this.m_traFakeRoot)
            {
                if (1 == AntiqueItemInfo.nRealOrFake)
                {
                    this.m_traFakeRoot.gameObject.SetActive(true);
                }
            }

        }

		/// <summary>
		/// 设置古董进度条
		/// </summary>
		void SetAntiqueProgressBar()
		{
            // Besides the bars, this hides both roots, the mask and the incomplete root and shows
            // the property button, which is the layout for authenticated antiques. The
            // unauthenticated branch of Init reverses each of these.
            if (m_traFakeProgressBar != null)
            {
                m_traFakeProgressBar.gameObject.SetActive(false);
            }
            if (m_traRealProgressBar != null)
            {
                m_traRealProgressBar.gameObject.SetActive(false);
            }
            if (m_traFakeRoot != null)
            {
                m_traFakeRoot.gameObject.SetActive(false);
            }
            if (m_traRealRoot != null)
            {
                m_traRealRoot.gameObject.SetActive(false);
            }
		    if(m_traMarkRoot != null)
		    {
		        m_traMarkRoot.gameObject.SetActive(false);
		    }

            CommonDesigner.SetObjectVisable(m_BtnAntiqueProperty, true);

            if (m_traInCompeleRoot != null)
            {
                m_traInCompeleRoot.gameObject.SetActive(false);
            }
		}

	    /// <summary>
	    /// 设置古董默认
	    /// </summary>
	    private void SetAntiqueDefault()
	    {
	        // Hides every entry of both lists, including positions Init never enables, and skips
	        // null lists and null entries. This is the only place the markers are switched off.
	        if (m_traFakeListRoot != null)
	        {
                for (int i = 0; i < m_traFakeListRoot.Count; i++)
                {
                    if (m_traFakeListRoot[i] != null)
                    {
                        m_traFakeListRoot[i].gameObject.SetActive(false);
                    }
                }
	        }

            if (m_traRealListRoot != null)
            {
                for (int i = 0; i < m_traRealListRoot.Count; i++)
                {
                    if (m_traRealListRoot[i] != null)
                    {
                        m_traRealListRoot[i].gameObject.SetActive(false);
                    }
                }
            }
	    }
	}
}
