/*
 * Drives the decryption minigame panel. Init takes a UiDecryptionLogic from UiLogic and subscribes
 * to its four events, which update a list of jade panels, the result markers, three rotating disks
 * and a ray effect. Start and close clicks are passed to the logic. When a game starts, the first
 * OpenJadeNum jades are activated. A looping timer then highlights the jades listed in
 * ArySelectJade one after another, and after the last one the disks rotate. The collider shade is
 * hidden once every rotation has finished. Release removes the subscriptions, click handlers and
 * timers.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using RENLABEX.Ui;

namespace RENLABEX.Ui{
    [BomberUiPanelEditor]
	public class UiDecryptionDesigner:NGUIDesignerBase{
		[Serializable]
		public class UiDecrytionResult
		{
			public  GameObject objWin;
			public  GameObject objLose;

			public void SetState(UiDecryptionLogic.DecryptionGameState _State)
			{
				switch (_State) {
				case UiDecryptionLogic.DecryptionGameState.None:
					SetAction (objWin, false);
					SetAction (objLose, false);
					break;
				case UiDecryptionLogic.DecryptionGameState.Defeat:
					SetAction (objWin, false);
					SetAction (objLose, true);
					break;
				case UiDecryptionLogic.DecryptionGameState.Victory:
					SetAction (objWin, true);
					SetAction (objLose, false);
					break;
				}
			}

			/// <summary>
			/// An object left unassigned is skipped, so a slot can lack either the win or the lose
			/// object.
			/// </summary>
			void SetAction(GameObject obj,bool bAction)
			{
				if (obj != null) {
					obj.SetActive (bAction);
				}
			}
		}

		[SerializeField]
		UIButton m_uiBtnClose;
		[SerializeField]
		UIButton m_uiBtnStart;
		[SerializeField]
		GameObject m_objColliderShade;
		[SerializeField]
		Transform m_tSmallDisk;
		[SerializeField]
		Transform m_tMediumDisk;
		[SerializeField]
		Transform m_tBigDisk;
		[SerializeField]
		List<UiDecryptionJadePanel> m_ltDecrytionObject;
		[SerializeField]
		List<UiDecrytionResult> m_ltDecrytionResult;
		[SerializeField]
		GameObject m_objRay;

		/// <summary>
		/// Set from UiLogic in Init. It stays null when the logic is of another type, and then no
		/// events are subscribed.
		/// </summary>
		UiDecryptionLogic m_iUiLogic = null;

		/// <summary>
		/// Number of disk rotations still running. PlayWhirlTray resets it and each rotation's
		/// finish callback decrements it.
		/// </summary>
		int m_NRotateCount = 0;
        public override void Init()
		{
			m_iUiLogic = UiLogic as UiDecryptionLogic;
			if(m_iUiLogic != null)
			{
				m_iUiLogic.EventUpdateDecryption  += UpdateDecryption;
				m_iUiLogic.EventUpdateResultDecryption += UpdateResult;
				m_iUiLogic.EventDecryptionResult += GameResult;
				m_iUiLogic.EventUpdateRay +=UpdateRay;
			}
			// InitUi runs after the subscriptions and before base.Init. It resets the buttons, the
			// ray, the result slots and the jades to their idle look.
			InitUi ();
			base.Init();
		}

		public override void Release()
		{
			base.Release();

			if(m_iUiLogic != null)
			{
				m_iUiLogic.EventUpdateDecryption  -= UpdateDecryption;
				m_iUiLogic.EventUpdateResultDecryption -= UpdateResult;
				m_iUiLogic.EventDecryptionResult -= GameResult;
				m_iUiLogic.EventUpdateRay -=UpdateRay;
			}

			if (m_uiBtnStart != null) {
				UIEventListener.Get (m_uiBtnStart.gameObject).onClick -= OnClickStart;
			}
			if (m_uiBtnClose != null) {
				UIEventListener.Get (m_uiBtnClose.gameObject).onClick -= OnClickClose;
			}

			// Stops any highlight loop that StartDecryptionAnimator still has scheduled on this
			// object.
			TimeCallBack.StopAllSelf (this);

			for (int i = 0; i < m_ltDecrytionObject.Count; i++) {
				m_ltDecrytionObject [i].Release ();
			}
		}

		void InitUi()
		{
			if (m_uiBtnStart != null) {
				m_uiBtnStart.gameObject.SetActive (true);
				UIEventListener.Get (m_uiBtnStart.gameObject).onClick += OnClickStart;
			}

			if (m_uiBtnClose != null) {
				UIEventListener.Get (m_uiBtnClose.gameObject).onClick += OnClickClose;
			}

			if (m_objRay != null) {
				m_objRay.SetActive (false);
			}

			if (m_ltDecrytionResult != null) {
				for (int i = 0; i < m_ltDecrytionResult.Count; i++) {
					m_ltDecrytionResult [i].SetState (UiDecryptionLogic.DecryptionGameState.None);
				}
			}

			if (m_ltDecrytionObject != null) {
				for (int i = 0; i < m_ltDecrytionObject.Count; i++) {
					m_ltDecrytionObject [i].SetState (UiDecryptionJadePanel.DecryptionGameJadeState.UnActice);
				}
			}
        }

		/// <summary>
		/// _nStart and _nEnd are 1-based jade numbers, so jade 1 is list entry 0.
		/// </summary>
		void UpdateRay(int _nStart ,int _nEnd)
		{
			Transform tTemp1 = m_ltDecrytionObject [_nStart - 1].transform;
			Transform tTemp2 = m_ltDecrytionObject [_nEnd - 1].transform;

			Transform parent1 = tTemp1.parent;
			Transform parent2 = tTemp2.parent;

			// Each jade is moved under its parent's parent for a moment so that localPosition is
			// read in that outer space. It is then put back under its own parent.
			tTemp1.parent = parent1.parent;
			tTemp2.parent = parent2.parent;

			Vector3 pos1 = tTemp1.localPosition;
			Vector3 pos2 = tTemp2.localPosition;

			tTemp1.parent = parent1;
			tTemp2.parent = parent2;

			m_objRay.SetActive (true);
			m_objRay.transform.position = pos1;
			// When the half-second move ends, the action is stopped and the ray is hidden again.
			ActionBase.ActionFinishGameObjectCallBackDelegate dele = (GameObject tTempObj)=>{
				ActionBase.Stop(m_objRay,null);
				m_objRay.SetActive (false);
			};
			ActionPosFromTo.Begin (m_objRay,0.5f,0f,pos1,pos2 ,dele);

		}

		void OnClickClose(GameObject go)
		{
			m_iUiLogic.CloseDecryption ();
		}

		void OnClickStart(GameObject go)
		{
			m_iUiLogic.StartDecryption ();
		}

		void EndPlayAnimator()
		{
			if (m_objColliderShade != null) {
				m_objColliderShade.SetActive (false);
			}
		}

		/// <summary>
		/// Both outcomes send to the server and close the panel in the same way.
		/// </summary>
		void GameResult(bool bWin)
		{
			if (bWin) {
				m_iUiLogic.SendSever ();
				m_iUiLogic.Close ();
			} else {
			    m_iUiLogic.SendSever ();
				m_iUiLogic.Close ();
			}
        }
        /// <summary>
        /// 游戏开始
        /// </summary>
        void UpdateDecryption()
		{
			if (m_uiBtnStart != null) {
				m_uiBtnStart.gameObject.SetActive (false);
			}

			if (m_objColliderShade != null) {
				m_objColliderShade.SetActive (true);
			}

			// Jades at positions below OpenJadeNum are set up with their 1-based number and become
			// clickable. The rest stay inactive.
			for (int i = 0; i < m_ltDecrytionObject.Count; i++) {
				if (m_ltDecrytionObject [i] != null) {
					if (i < m_iUiLogic.OpenJadeNum) {
						m_ltDecrytionObject [i].SetUp (m_iUiLogic,i + 1);
						m_ltDecrytionObject [i].SetState(UiDecryptionJadePanel.DecryptionGameJadeState.Actice);
					} else {
						m_ltDecrytionObject [i].SetState(UiDecryptionJadePanel.DecryptionGameJadeState.UnActice);
					}
				}
			}

			UpdateResult ();
			float time = m_iUiLogic.GetShowIntervaltime ();
			// The first highlight runs at once with index 0. The looping timer then continues with
			// 1, 2 and so on, once every time seconds.
			PlayDecryptionAnimator (time,0);
			StartDecryptionAnimator (time,1);
		}

		void UpdateResult()
		{
			// Slots are filled from GameState by position, and any entries beyond the slot list
			// are ignored.
			if (m_iUiLogic.GameState != null) {
				for (int i = 0; i < m_iUiLogic.GameState.Length; i++) {
					if (i < m_ltDecrytionResult.Count && m_ltDecrytionResult [i] != null) {
						m_ltDecrytionResult [i].SetState (m_iUiLogic.GameState [i]);
					}
				}
			}
		}

		/// <summary>
		/// ArySelectJade holds 1-based jade numbers. The jade from the previous step is stopped
		/// first. Once index passes the last entry, the loop timer is stopped and the disks start
		/// rotating.
		/// </summary>
		void PlayDecryptionAnimator(float time ,int index)
		{
			if (index - 1 >= 0) {
				m_ltDecrytionObject [m_iUiLogic.ArySelectJade [index - 1] -1].StopStartAnimator ();
			}
			if (index >= m_iUiLogic.ArySelectJade.Length) {
				TimeCallBack.StopAllSelf (this);
				PlayWhirlTray ();
				return;
			}
			m_ltDecrytionObject [m_iUiLogic.ArySelectJade [index] -1].PlayStartAnimator ();
		}

		void StartDecryptionAnimator(float time, int index)
		{
			TimeCallBack.DelegateNormalCallBack dele = (object obj) => {
				// index++ passes the current value and then advances the captured counter, so
				// successive ticks use 1, 2, 3 and so on.
				PlayDecryptionAnimator(time,index++);
			};
			TimeCallBack.BeginForNormalCallBack (this,time,dele,TimeCallBack.E_Style.Loop);
		}

		Transform GetWhirlTrayObject(int index)
		{
			// Index 0 gives the small disk, 1 the medium disk, and any other index the big disk.
			if (index == 0) {
				return m_tSmallDisk;
			}
			if (index == 1) {
				return m_tMediumDisk;
			}
			return m_tBigDisk;
		}

		void PlayWhirlTray()
		{
			// Entry i is a step value for disk i, and an entry of zero or less leaves that disk
			// still.
			int[] ary = m_iUiLogic.GetShowIntervalAngle ();
			int nTemp = 0;
			float nCount = 1.0f;
			float nTempTime = 1f;
			float nTime = 0f;
			m_NRotateCount = 0;

			Transform tTemp = null;
			for (int i = 0; i < ary.Length; i++) {
				if (ary [i] > 0) {
					tTemp = GetWhirlTrayObject (i);
					if (tTemp != null) {
						// The step is taken relative to 3, and a non-negative result gets one
						// more. For example, 5 gives 3 quarter turns (270 degrees) over 3 seconds,
						// 3 gives 90 degrees in 1 second, and 1 gives -180 degrees in 2 seconds.
						nTemp = ary [i] - 3;
						if (nTemp >= 0) {//由于右侧显示问题，正数多加一个数
							nTemp += 1;
						}
						nTime = Math.Abs (nTemp) / nCount * nTempTime;
						Vector3 vecEu = new Vector3 (0, 0, nTemp * 90) + tTemp.eulerAngles;
						m_NRotateCount++;
						// Whichever rotation finishes last brings the count to zero and hides the
						// collider shade.
						ActionBase.ActionFinishGameObjectCallBackDelegate finishFuc = (GameObject tTempgo) => {
							m_NRotateCount--;
							if(m_NRotateCount <=0)
							{
								EndPlayAnimator();
							}
							
						};
						ActionRotateTo.Begin(tTemp.gameObject,nTime,vecEu,0,finishFuc);
					}
				}
			}
			// tTemp holds the last disk looked up. If it is null, for example when every entry is
			// zero or less, the shade is hidden at once instead of by a rotation callback.
			if (tTemp == null) {
				EndPlayAnimator ();
			}
		}
	}
}
