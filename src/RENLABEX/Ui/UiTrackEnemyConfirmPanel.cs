/*
 * Shows the dialog that asks the player to confirm tracking an enemy. Init reads the target's id,
 * name and change-target flag from the UiEnemyTrackConfirmLogic that owns the panel. With the flag
 * set, the text names both the currently tracked enemy and the new one. The cost icon and amount
 * come from the first entry of the configured track_cost. OK hands the decision to
 * CheckTrackEnemy, and cancel closes the dialog.
 */
using System;
using UnityEngine;

using LiteExtra;

using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 追踪敌人 提示框
	/// </summary>
	public class UiTrackEnemyConfirmPanel:NGUIDesignerBase
	{
		[SerializeField]
		[HeaderAttribute("追踪提示内容")]
		private UILabel label_trackdesc;
		[SerializeField]
		[HeaderAttribute("追踪目标名字")]
		private UILabel label_trackname;

		[SerializeField]
		[HeaderAttribute("追踪花费---图标")]
		private  UISprite  sprite_trackcost;
		[SerializeField]
		[HeaderAttribute("追踪花费 --- 数量")]
		private UILabel   label_trackcost;


		[SerializeField]
		[HeaderAttribute("确定")]
		private GameObject btn_ok;
		[SerializeField]
		[HeaderAttribute("取消")]
		private GameObject btn_cancel;

		private int roleid = 0;
		private UiEnemyTrackConfirmLogic mLogic;
		
		public override void Init ()
		{
			base.Init ();

			// UiLogic must be a UiEnemyTrackConfirmLogic that already holds its track data before
			// Init runs.
			mLogic = (UiEnemyTrackConfirmLogic)UiLogic;

			roleid = mLogic.iSelectRoleid;
			
			InitClickEvent();

			if(label_trackname != null)
			{	
				label_trackname.text = mLogic.sSelectRoleName;
			}
		
			//显示UI
			if(mLogic.bChangeTarget )
			{
				InitUIData(CTools.GetTextByStrID(90098021, CGameMaster.Instance.MoudlePlay.SocialLogic.GetTrackEnemyInfo().EnemyName, mLogic.sSelectRoleName));
			}
			else
			{
				InitUIData(CTools.GetTextByStrID(90098020));
			}
		}

		/// <summary>
		/// Binds the confirm and cancel buttons.
		/// </summary>
		private void InitClickEvent()
		{
			if(btn_cancel!=null)
			{
				UIEventListener.Get(btn_cancel).onClick = ClickCancel;
			}

			if(btn_ok!=null)
			{
				UIEventListener.Get(btn_ok).onClick = ClickOk;
			}
		}

		/// <summary>
		/// Init UI。
		/// </summary>
		/// <param name="_strDesc">String desc.</param>
		private void InitUIData(string _strDesc)
		{			
			//desc
			if(label_trackdesc!=null)
			{
				label_trackdesc.text = _strDesc;
			}
			
			//cost
			string[] cost = GameConfigData.Get().track_cost.Split(",".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);
			// Only the first comma-separated entry is shown, in the form item id and count joined
			// by a colon. For example, "1001:5" shows item 1001's icon and "5".
			string[] theoneResult = cost[0].Split(":".ToCharArray(),StringSplitOptions.RemoveEmptyEntries);

			// An entry that does not split into exactly two parts leaves both cost widgets
			// unchanged.
			if (theoneResult.Length == 2)
			{
				int nTempItemID = 0;
				int nTempItemNum = 0;

				ItemBaseData theitem;
				if (int.TryParse(theoneResult[0],out nTempItemID) && AData<ItemBaseData>.Dict.TryGetValue(nTempItemID,out theitem))
				{
					SetIcon(sprite_trackcost,theitem.icon);
				}

				if (int.TryParse(theoneResult[1],out nTempItemNum) && label_trackcost!=null)
				{
					label_trackcost.text = nTempItemNum.ToString();
				}
			}
		}

		/// <summary>
		/// Clicks the cancel.
		/// </summary>
		/// <param name="go">Go.</param>
		private void ClickCancel(GameObject go)
		{
			mLogic.Close();
		}
		
		/// <summary>
		/// Clicks the ok.
		/// </summary>
		/// <param name="go">Go.</param>
		private void ClickOk(GameObject go)
		{		
			// The dialog stays open here; closing it after OK is left to the logic object.
			mLogic.CheckTrackEnemy();
		}
		
	}
	
}
