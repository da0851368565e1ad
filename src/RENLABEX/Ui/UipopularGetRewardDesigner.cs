/*
 * Runs the redemption dialog where a recruit code is typed and exchanged. Input is cut to 18
 * characters as it changes. Exchange accepts only letters and digits before passing the code to
 * UipopularGetRewardLogic. The dialog closes when the logic raises EventRefreshSucessCode or when
 * the close button is pressed.
 */
using RENLABEX.Game;
using System.Text.RegularExpressions;
using UnityEngine;

namespace RENLABEX.Ui
{
	public class UipopularGetRewardDesigner : NGUIDesignerBase
	{
		[SerializeField, Header("关闭按钮")]
		GameObject m_objCloseBtn;

		[SerializeField, Header("兑换按钮")]
		GameObject m_objGetBtn;

		[SerializeField, Header("输入")]
		UIInput m_uiInput;

		UipopularGetRewardLogic m_logic;
		/// <summary>
		/// Needs at least one character, so an empty input also fails and shows notice 90098558.
		/// </summary>
		Regex reg = new Regex("^[A-Za-z0-9]+$");

		public override void Init()
		{
			m_logic = UiLogic as UipopularGetRewardLogic;
			base.Init();

			if (m_uiInput != null)
			{
				// Removing the handler before adding it keeps it registered once even if Init runs
				// again.
				EventDelegate.Remove(m_uiInput.onChange, NeedAncientJadeInput);
				EventDelegate.Add(m_uiInput.onChange, NeedAncientJadeInput);
			}

			m_logic.MoudlePlay.LogicPopularize.EventRefreshSucessCode += CloseCallBack;

			ToolsForUI.AddClickEvent(m_objCloseBtn, OnClickClise);
			ToolsForUI.AddClickEvent(m_objGetBtn, Exchange);
		}

		public override void Release()
		{
			m_logic.MoudlePlay.LogicPopularize.EventRefreshSucessCode -= CloseCallBack;
			base.Release();
		}

		void NeedAncientJadeInput()
		{
			if (m_uiInput != null)
			{
				SetInput(m_uiInput.value);
			}
		}

		public void SetInput(string str)
		{
			if (m_uiInput != null)
			{
				// For example, a 20-character entry keeps its first 18 characters.
				if (str.Length > 18)
				{
					m_uiInput.value = str.Substring(0, 18);
				}
				else
				{
					m_uiInput.value = str;
				}
			}
		}

		void Exchange(GameObject go)
		{
			if (reg.IsMatch(m_uiInput.value))
			{
				if (!string.IsNullOrEmpty(m_uiInput.value))
				{
					m_logic.OnClickExchange(m_uiInput.value);
				}
			}
			else
			{
				m_logic.MoudlePlay.ShowNotice(90098558);
			}
			// The field is cleared after every attempt, whether the code was accepted or rejected.
			m_uiInput.value = "";
		}

		void CloseCallBack()
		{
			OnClickClise(null);
		}

		void OnClickClise(GameObject go)
		{
			SetInput("");
			m_logic.Close();
		}
	}
}
