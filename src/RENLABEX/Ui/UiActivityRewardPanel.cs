/*
 * Drives one reward slot on the activity experience track. It is used either for a day slot placed
 * on the progress bar or for the single week slot. Setup or SetWeekReward fills the icon, quality
 * and count from ItemBaseData.Dict. They then read the activity info to decide whether the slot is
 * claimed, claimable or only viewable, and bind the collider click to a claim request or to the
 * item tips. SetCanGetRewardsEffect switches the glow effects and the lit, dark and received
 * sprites together, and ShowGetReward switches the slot to its claimed look. InitLoigc must run
 * before Setup, because Setup reads activity state through the stored logic; Release undoes the
 * click binding and the loaded effects.
 */
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Game;
using LitJson;
using UnityEngine;
using LiteCommon;

namespace RENLABEX.Ui
{
	public class UiActivityRewardPanel : UiItemCommonPanelBase
    {
	    [SerializeField, Tooltip("阅历值icon")]
	    RenlabexUISprite m_uiSpriteActivityRewardIcon;

	    [SerializeField, Tooltip("奖励品质")]
	    RenlabexUISprite m_uiSpriteQuality;

	    [SerializeField, Tooltip("阅历值数量")]
	    UILabel m_uiLabelActivityRewardNum;
		
		[SerializeField, Tooltip("所需的阅历值")]
		UILabel m_uiLabelActivityNeedNum;

        [SerializeField, Tooltip("已领取label")]
        Transform m_traReward;

        [SerializeField, Tooltip("点击碰撞")]
	    Transform m_traActivityRewardCollider;

        [SerializeField, Tooltip("可以领取")]
		Transform m_traCanGetRewardsState;

		[SerializeField, Tooltip("可以领取特效")]
		GameObject m_objCanReceiveAward;

		[SerializeField, Tooltip("可以领取特效2")]
		GameObject m_objCanReceiveAward2;

        [SerializeField, Header("领取音效 -- 初始状态为关闭状态")]
        GameObject m_ObjClickSound;

		[SerializeField, Tooltip("活动槽点亮")]
		RenlabexUISprite m_uiSpriteLight;

		[SerializeField, Tooltip("活动槽点暗")]
		RenlabexUISprite m_uiSpriteBlack;

		[SerializeField, Tooltip("活动槽点已领取")]
		RenlabexUISprite m_uiSpriteReceived;

		[SerializeField, Tooltip("物品底图")]
		RenlabexUISprite m_uiSpriteItemBg;

		/// <summary>
		/// Item looked up from the reward's nItemId; it stays null when the id is not in
		/// ItemBaseData.Dict, and then the icon, quality and tips are all skipped.
		/// </summary>
		private ItemBaseData m_aItemBaseData;

        /// <summary>
        /// Set by InitLoigc; Setup, the claim handlers and the tips handler all dereference it.
        /// </summary>
        private UiActivityLogic m_aActivityLogic;

	    /// <summary>
	    /// Set by Setup when the day claim handler is bound, and cleared by ShowGetReward and
	    /// Release; the tab panel reads it to decide which slots may glow.
	    /// </summary>
	    private bool m_bIsCanGetReward = false;
        public bool bIsCanGetReward
        {
	        get { return m_bIsCanGetReward; }
        }

        /// <summary>
        /// The reward's nId, which serves as the experience the slot needs; the tab panel compares
        /// its animated progress value against it.
        /// </summary>
        private int m_nCurExp;
        public int nCurExp
        {
	        get { return m_nCurExp;}
        }

        /// <summary>
        /// 1-based slot number given to Setup; it is matched against the claimed-index list and
        /// sent with claim requests.
        /// </summary>
        private int m_nRewardIndex = 0;

        /// <summary>
        /// Each effect has its own flag passed by reference to LoadUiEffect and RemoveUiEffect, so
        /// loading and removing the same effect share one flag.
        /// </summary>
        bool m_nRewardsEffectKey = false;
        bool m_bIsRewardsEffect2Key = false;
        bool m_bWeekRewardsEffectKey3 = false;

        #region UI
        /// <summary>
        /// Stores the logic and hides the lit, dark and frame sprites, so the slot starts neutral
        /// until Setup or SetCanGetRewardsEffect decides which to show.
        /// </summary>
        public void InitLoigc(UiActivityLogic aActivityLogic)
        {
            m_aActivityLogic = aActivityLogic;

            //特效
            if (m_uiSpriteLight != null)
            {
	            CommonDesigner.SetObjectVisable(m_uiSpriteLight.gameObject, false);
            }

            if (m_uiSpriteBlack != null)
            {
	            CommonDesigner.SetObjectVisable(m_uiSpriteBlack.gameObject, false);
            }
            //黄金边框
            if (m_uiSpriteItemBg != null)
            {
	            CommonDesigner.SetObjectVisable(m_uiSpriteItemBg.gameObject, false);
            }
        }

		/// <summary>
		/// Fills a slot from a reward entry and decides its state. IsMax shows the frame sprite,
		/// and the tab panel passes true for the last day entry. A null reward returns at once and
		/// leaves the previous state as it was.
		/// </summary>
		public void Setup(ActivityReward aActivityReward, int nIndex, bool IsMax = false)
		{
		    if (aActivityReward == null)
		    {
		        return;
		    }

            // Reset first, so a reused slot is claimable only if the checks below set it again.
            m_bIsCanGetReward = false;
		    m_nRewardIndex = nIndex;

		    m_nCurExp = aActivityReward.nId;

		    ItemBaseData aItemBaseData = null;
		    ItemBaseData.Dict.TryGetValue(aActivityReward.nItemId, out aItemBaseData);
		    m_aItemBaseData = aItemBaseData;
		    SetRewardIconAndQuality(aItemBaseData);

		    if (m_uiLabelActivityRewardNum != null)
		    {
		        m_uiLabelActivityRewardNum.text = aActivityReward.nItemCount.ToString();
		    }
	        // Runs before the claimed check because switching the effect off shows the received
	        // sprite; the block below then sets that sprite to the real claimed state.
	        SetCanGetRewardsEffect(false);

            if (m_uiSpriteItemBg != null)
            {
                if (IsMax)
                {
	                CommonDesigner.SetObjectVisable(m_uiSpriteItemBg.gameObject, true);
                }
                else
                {
	                CommonDesigner.SetObjectVisable(m_uiSpriteItemBg.gameObject, false);
                }
            }

            if (m_traReward != null)
		    {
		        // A slot counts as claimed when nIndex appears in the list of claimed day indices;
		        // e.g. the list {1, 3} marks slots 1 and 3.
		        bool bIsFind = false;
		        if (m_aActivityLogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
		        {
		            List<int> ltDayRewardIndex = m_aActivityLogic.MoudlePlay.LogicActivity.aSysActivityInfo.ltDayRewardIndex;
		            if (ltDayRewardIndex != null)
		            {
                        for (int i = 0; i < ltDayRewardIndex.Count; i++)
                        {
	                        if (ltDayRewardIndex[i] == nIndex)
	                        {
		                        bIsFind = true;
		                        break;
	                        }
                        }
                    }
		        }

		        m_traReward.gameObject.SetActive(bIsFind);
                if (m_uiSpriteReceived != null)
                {
					CommonDesigner.SetObjectVisable(m_uiSpriteReceived.gameObject, bIsFind);
				}

		        // Without activity info the collider keeps whatever click handler it had before.
		        if (m_traActivityRewardCollider != null && m_aActivityLogic.MoudlePlay.LogicActivity.aSysActivityInfo != null)
		        {
                    if (m_traActivityRewardCollider != null)
                    {
	                    // Re-enabled on every Setup because ShowGetReward disables it after a
	                    // claim.
	                    m_traActivityRewardCollider.GetComponent<Collider>().enabled = true;
                    }

                    // A slot is claimable when it is not yet claimed and the day experience has
                    // reached nId. E.g. experience 60 with nId 50 binds the claim, while
                    // experience 40 binds the tips.
                    if (!bIsFind && m_aActivityLogic.MoudlePlay.LogicActivity.aSysActivityInfo.ndayExperience >= aActivityReward.nId)
		            {
		                UIEventListener.Get(m_traActivityRewardCollider.gameObject).onClick = SendGetRewardMsg;
                        m_bIsCanGetReward = true;
		            }
                    else
                    {
	                    UIEventListener.Get(m_traActivityRewardCollider.gameObject).onClick = OpenActivityDetailTips;
                    }
                }
		    }

		    // The sound object stays hidden until ShowGetReward turns it on.
		    if (m_ObjClickSound != null)
		    {
		        CommonDesigner.SetObjectVisable(m_ObjClickSound, false);
            }
		}

	    /// <summary>
	    /// Shows or hides the claimable look. With IsShow the effects are loaded first: the week
	    /// variant loads its effect under the state transform, otherwise it goes under the first
	    /// award object. The second effect is loaded in both cases. The visibility steps after the
	    /// if block run for both values of IsShow.
	    /// </summary>
	    public void SetCanGetRewardsEffect(bool IsShow, bool IsWeekRewards = false)
	    {
		    if (IsShow)
		    {
			    if (IsWeekRewards)
			    {
					if (m_traCanGetRewardsState != null)
					{
					    LoadUiEffect(91101051, m_traCanGetRewardsState.transform, ref m_bWeekRewardsEffectKey3);
						CommonDesigner.SetObjectVisable(m_traCanGetRewardsState.gameObject, IsShow);
				    }
			    }
			    else if (m_objCanReceiveAward != null)
				{
					LoadUiEffect(91101049, m_objCanReceiveAward.transform, ref m_nRewardsEffectKey);
					CommonDesigner.SetObjectVisable(m_objCanReceiveAward.gameObject, IsShow);
			    }

				if (m_objCanReceiveAward2 != null)
				{
					CommonDesigner.SetObjectVisable(m_objCanReceiveAward2.gameObject, IsShow);
					LoadUiEffect(91101050, m_objCanReceiveAward2.transform, ref m_bIsRewardsEffect2Key);
				}
			}
		    
		    // These steps also run for false, which hides the effect objects without removing the
		    // loaded effects; only Release removes them.
		    if (m_objCanReceiveAward != null)
		    {
			    CommonDesigner.SetObjectVisable(m_objCanReceiveAward.gameObject, IsShow);
			}

		    if (m_objCanReceiveAward2 != null)
		    {
				CommonDesigner.SetObjectVisable(m_objCanReceiveAward2.gameObject, IsShow);
			}

		    if (m_traCanGetRewardsState != null)
		    {
			    CommonDesigner.SetObjectVisable(m_traCanGetRewardsState.gameObject, IsShow);
			}

		    if (m_uiSpriteLight != null)
		    {
			    CommonDesigner.SetObjectVisable(m_uiSpriteLight.gameObject, IsShow);
		    }

		    if (m_uiSpriteBlack != null)
		    {
			    CommonDesigner.SetObjectVisable(m_uiSpriteBlack.gameObject, !IsShow);
		    }

		    // The received sprite takes the inverse of IsShow, so every call with false makes it
		    // visible; Setup corrects it afterwards and ShowGetReward wants it on.
		    if (m_uiSpriteReceived != null)
		    {
			    CommonDesigner.SetObjectVisable(m_uiSpriteReceived.gameObject, !IsShow);
		    }
	    }

		/// <summary>
		/// Day claim: first argument 1, plus the 1-based slot number.
		/// </summary>
		void SendGetRewardMsg(GameObject go)
	    {
		    m_aActivityLogic.SendGetRewardMsg(1, m_nRewardIndex);
	    }

	    /// <summary>
	    /// Week claim: first argument 2. It is sent only while the slot number does not exceed the
	    /// week reward count; otherwise an error is logged.
	    /// </summary>
	    void SendGetWeekRewardMsg(GameObject go)
	    {
		    if (GameConfigData.Get().arrActivityWeekReward != null)
		    {
			    if (m_nRewardIndex <= GameConfigData.Get().arrActivityWeekReward.Length)
			    {
				    m_aActivityLogic.SendGetRewardMsg(2, m_nRewardIndex);
			    }
			    else
			    {
				    BLog.E("领取阅历已达最大值");
			    }
		    }
		}

	    /// <summary>
	    /// Writes the day threshold into the needed-experience label; the tab panel passes the
	    /// reward's nId here, not a slot index.
	    /// </summary>
	    public void SetDayReward(int nIndex)
	    {
			if (m_uiLabelActivityNeedNum != null)
			{
				m_uiLabelActivityNeedNum.text = nIndex.ToString();
			}
		}

		/// <summary>
		/// A null item leaves the previous icon and quality unchanged; a null icon skips only the
		/// icon.
		/// </summary>
		void SetRewardIconAndQuality(ItemBaseData aItemBaseData)
		{
			if (aItemBaseData != null)
			{
				if (m_uiSpriteActivityRewardIcon != null && aItemBaseData.icon != null)
					SetIcon(m_uiSpriteActivityRewardIcon, aItemBaseData.icon.SourcePath);
				if (m_uiSpriteQuality != null)
					SetQualityIcon(m_uiSpriteQuality, aItemBaseData.quality);
			}
		}

	    /// <summary>
	    /// Sets up the week slot. When nIndex equals the week reward count, the click handler stays
	    /// as Setup bound it and the label uses the last entry. Otherwise the click is bound to the
	    /// week claim, with the week glow, once the week experience reaches nId; below that it
	    /// opens the tips. The label line indexes the week table in both paths.
	    /// </summary>
	    public void SetWeekReward(int nWeekExp, ActivityReward aActivityReward, int nIndex)
	    {
		    ItemBaseData aItemBaseData = null;
		    ItemBaseData.Dict.TryGetValue(aActivityReward.nItemId, out aItemBaseData);
		    m_aItemBaseData = aItemBaseData;
		    SetRewardIconAndQuality(aItemBaseData);

		    bool IsMax = GameConfigData.Get().arrActivityWeekReward != null && GameConfigData.Get().arrActivityWeekReward.Length == nIndex;

	        if (!IsMax)
		    {
			    if (nWeekExp >= aActivityReward.nId)
			    {
				    UIEventListener.Get(m_traActivityRewardCollider.gameObject).onClick = SendGetWeekRewardMsg;
				    SetCanGetRewardsEffect(true, true);
			    }
			    else
			    {
				    UIEventListener.Get(m_traActivityRewardCollider.gameObject).onClick = OpenActivityDetailTips;
			    }
        }
	        else
	        {
		        // Example: with 4 week entries and nIndex 4, the label reads entry 3.
		        nIndex = GameConfigData.Get().arrActivityWeekReward.Length - 1;
	        }

		    if (m_uiLabelActivityNeedNum != null)
		    {
			    // Shown as current/required, e.g. "120/200".
			    m_uiLabelActivityNeedNum.text = nWeekExp + "/" + GameConfigData.Get().arrActivityWeekReward[nIndex].nId;
        }
	    }

	    /// <summary>
	    /// Switches the slot to its claimed look. It shows the sound object and the claimed marks,
	    /// drops the claimable glow and disables the collider, so later clicks reach neither
	    /// handler.
	    /// </summary>
	    public void ShowGetReward()
	    {
		    if (m_ObjClickSound != null)
		    {
			    CommonDesigner.SetObjectVisable(m_ObjClickSound, true);
		    }

		    if (m_traReward != null)
		    {
			    m_traReward.gameObject.SetActive(true);
		    }
		    if (m_uiSpriteReceived != null)
		    {
			    CommonDesigner.SetObjectVisable(m_uiSpriteReceived.gameObject, true);
		    }

		    m_bIsCanGetReward = false;
		    SetCanGetRewardsEffect(false);
		    if (m_traActivityRewardCollider != null)
		    {
			    m_traActivityRewardCollider.GetComponent<Collider>().enabled = false;
		    }
	    }

		void OpenActivityDetailTips(GameObject go)
		{
			// Without item data a click does nothing.
			if (m_aItemBaseData != null)
			{
				//！打开物品Tips
				m_aActivityLogic.MoudlePlay.ItemLogic.ItemCommonTipsLogic.OpenWithItemData(m_aItemBaseData, m_aActivityLogic, null, true, true, false, false);
			}
		}

        /// <summary>
        /// Unbinds the click, removes the three loaded effects and hides the sound object, then
        /// hands over to the base release.
        /// </summary>
        public override void Release()
        {
            if (m_traActivityRewardCollider != null)
            {
                UIEventListener.Get(m_traActivityRewardCollider.gameObject).onClick = null;
            }

	        if (m_traCanGetRewardsState != null)
	        {
	            RemoveUiEffect(91101051, m_traCanGetRewardsState.transform, ref m_bWeekRewardsEffectKey3);
            }

			if (m_objCanReceiveAward != null)
			{
				RemoveUiEffect(91101049, m_objCanReceiveAward.transform, ref m_nRewardsEffectKey);
			}

			if (m_objCanReceiveAward2)
			{
				RemoveUiEffect(91101050, m_objCanReceiveAward2.transform, ref m_bIsRewardsEffect2Key);
			}

			m_bIsCanGetReward= false;

			if (m_ObjClickSound != null)
			{
				CommonDesigner.SetObjectVisable(m_ObjClickSound, false);
            }

            base.Release();
		}
        #endregion
    }
}
