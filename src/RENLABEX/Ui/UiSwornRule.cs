/*
 * Holds a title label and a details label and fills them either from text IDs looked up through
 * CTools.GetTextByStrID or from ready-made strings; both overloads skip an unassigned label.
 */
namespace RENLABEX.Ui
{
	using System;
	using UnityEngine.UI;
	using UnityEngine;
	using RENLABEX;
	using RENLABEX.Engine;
	using RENLABEX.Game;
	using LiteCommon;
	using LiteExtra;

	[Serializable]
	public class UiSwornRule
	{
		#region MB Variables Methods

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("标题")]
        public UILabel uiTitle;

        [UnityEngine.SerializeField]
        [UnityEngine.Tooltip("描述")]
        public UILabel uiDetails;

		#endregion
        public void SetUp(int nTitleId, int nDetailsID)
        {
            if (uiTitle != null)
            {
                uiTitle.text = CTools.GetTextByStrID(nTitleId);
            }
            if (uiDetails != null)
            {
                uiDetails.text = CTools.GetTextByStrID(nDetailsID);
            }
        }

        /// <summary>
        /// Used when the text is already formatted, such as the rule text built from configured
        /// values.
        /// </summary>
        public void SetUp(string strTitle, string strDetails)
        {
            if (uiTitle != null)
            {
                uiTitle.text = strTitle;
            }
            if (uiDetails != null)
            {
                uiDetails.text = strDetails;
            }
        }
	}
}
