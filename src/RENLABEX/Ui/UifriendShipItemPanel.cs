/*
 * Fills one friendship-level row by copying a SingleFriendInfo's level name, required points and
 * unlocked-feature text into three labels. Each label goes through a setter that skips null labels
 * and null text. The sprite and texture helpers can set icons either from a resource id, looked up
 * in the source table, or from a path given directly.
 */
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
	/// <summary>
	/// One row of the friendship level list: level name, points needed and the feature it unlocks.
	/// </summary>
	[BomberUiPanelEditor]
	public class UifriendShipItemPanel : NGUIPanelBase
	{
        [Header("关系名称")]
        [SerializeField]
        private UILabel friendShip_tital;

        [Header("好友度值")]
        [SerializeField]
        private UILabel friendShip_value;

        [Header("开启功能")]
        [SerializeField]
        private UILabel function_name;



		public UifriendShipItemPanel()
		{
			
		}
        /// <summary>
        /// Null text fields leave the matching label unchanged.
        /// </summary>
        public void SetData(UiFriendShipLogic.SingleFriendInfo _theinfo)
        {
            SetUIlabel(friendShip_tital, _theinfo.friendShip_txt);
            // The points are turned into text with ToString, so a value of 0 shows as "0" instead
            // of leaving the label unchanged.
            SetUIlabel(friendShip_value, _theinfo.friendShip_num.ToString());
            SetUIlabel(function_name, _theinfo.des_txt);
        }



        #region designer region method

        private void SetUIlabel(UILabel m_label, string _msg)
        {
            if (m_label != null)
            {
                if (_msg != null)
                {
                    m_label.text = _msg;
                }
            }
                
        }

        private void SetUISprite(UISprite m_sprite, int sourceID)
        {
            if (m_sprite != null)
            {
                // The dictionary indexer is used here, so an id that is not in the source table
                // throws instead of being skipped.
                if (AData<SourceData>.Dict[sourceID] != null)
                {
                    if (AData<SourceData>.Dict[sourceID].SourcePath != null)
                    {
                        this.SetIcon(m_sprite, AData<SourceData>.Dict[sourceID].SourcePath);
                    }
                }
                    
            }
        }
        /// <summary>
        /// This overload takes a path directly, so it needs no table lookup; a null path does
        /// nothing.
        /// </summary>
        private void SetUISprite(UISprite m_sprite,string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath!=null)
                {
                    this.SetIcon(m_sprite,sourcePath);
                }
            }
        }
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData sourceData;
            // TryGetValue guards the lookup, so a missing id leaves the texture as it was; the
            // entry is then read a second time through the indexer.
            if (AData<SourceData>.Dict.TryGetValue(soureID, out sourceData))
            {
                this.SetTexture(m_texture, AData<SourceData>.Dict[soureID]);
            }
                
        }

        #endregion
	}
}
