/*
 * Shows up to three interaction buttons from a list of button infos raised by UiMainOperaBtnLogic.
 * The add, remove and remove-all events edit m_lMainOperaBtnInfo. RefreshList then copies that
 * list onto the parallel panel list, where panel i shows info i. It does this at once and then
 * again every 0.3 seconds through a repeating callback on m_timer. Panels are created from the
 * button prefab when fewer exist than infos. Separately, loading, talk and compass state changes
 * on MoudlePlay hide or show the panels, depending on the shared theCurShowState, and add and
 * remove also adjust that state and tell the main skill UI to hide or reappear.
 */
using RENLABEX.Game;
using LiteCommon;
using System;
using UnityEngine;
using System.Collections.Generic;


namespace RENLABEX.Ui
{
        public class UiMainOperaBtnDesigner : NGUIDesignerBase
        {
		
		/// <summary>
		/// Parent transform for panels created from the prefab. Their local positions come from
		/// GetAddPos.
		/// </summary>
		[SerializeField]
		private Transform m_aMainOperaBtnParent;
		
		/// <summary>
		/// Kept index-aligned with m_lMainOperaBtnInfo and never grows past three, because
		/// RefreshListFunc stops at index 3.
		/// </summary>
		private List<UiMainOperaBtnPanel> m_lMainOperaBtnPanelListButton = new List<UiMainOperaBtnPanel>();

        UiMainOperaBtnLogic m_iUiLogic;
		
		/// <summary>
		/// May hold more than three infos. Only the first three get panels.
		/// </summary>
		private List<CMainOperaBtnInfo> m_lMainOperaBtnInfo = new List<CMainOperaBtnInfo>();

		/// <summary>
		/// Radius used by GetCricleEightPos and GetCurVectorByTargetPosAndAngle.
		/// </summary>
		[SerializeField]
        private float m_aCircleR = 0.30f;

        public UiMainOperaBtnDesigner()
            : base()
        {

        }

        /// <summary>
        /// base.Init runs before the cast. Release removes the same six handlers, so any handler
        /// added here has to be removed there too.
        /// </summary>
        public override void Init()
        {
            base.Init();

		    m_iUiLogic = UiLogic as UiMainOperaBtnLogic;
			
		    m_iUiLogic.EventAddMainOpera += AddMainOperaBtn;
		    m_iUiLogic.EventRemoveMainOpera += RemoveMainOperaBtn;
		    m_iUiLogic.EventRemoveAllMainOpera += RemoveAllMainOperaBtn;


            // Loading hides the buttons, while talk and compass events show them. Both directions
            // are gated by theCurShowState.
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Loading_show += HidTheBtnShow;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Talk_Handel_show += ShowTheBtnShow;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_The_Compass += ShowTheBtnShow;

            
        }

        public override void Release()
        {
           
		    m_iUiLogic.EventAddMainOpera -= AddMainOperaBtn;
		    m_iUiLogic.EventRemoveMainOpera -= RemoveMainOperaBtn;
		    m_iUiLogic.EventRemoveAllMainOpera -= RemoveAllMainOperaBtn;


            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Loading_show -= HidTheBtnShow;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_Talk_Handel_show -= ShowTheBtnShow;
            CGameMaster.Instance.MoudlePlay.OnValueChangeTo_The_Compass -= ShowTheBtnShow;


            // Clears the panel and info lists, then stops m_timer, which carries the repeating
            // refresh started in RefreshList.
            ToolsForUI.ClearPanelList(ref m_lMainOperaBtnPanelListButton, m_iUiLogic);
			m_lMainOperaBtnInfo.Clear();
            m_timer.StopAllSelf();
            base.Release();
        }
    
      
        /// <summary>
        /// Owner of the repeating refresh callback.
        /// </summary>
        TimeCallBack.Timer      m_timer = new TimeCallBack.Timer();
        public override void ShowFinished()
        {
            base.ShowFinished();
        }



        public override void ReconnectRefresh()
        {
            base.ReconnectRefresh();
        }

        /// <summary>
        /// Shows the panels only while the shared state is at or below Common in enum order.
        /// </summary>
        void ShowTheBtnShow()
        {
            if (CGameMaster.Instance.MoudlePlay.theCurShowState <= E_MainCenterBtnState.Common && m_lMainOperaBtnPanelListButton != null)
            {
                for (int i = 0; i < m_lMainOperaBtnPanelListButton.Count; i++)
                {
                    m_lMainOperaBtnPanelListButton[i].SetActive(true);
                }
            }

           
        }
        /// <summary>
        /// The mirror of ShowTheBtnShow: hides the panels only while the state is above Common.
        /// </summary>
        void HidTheBtnShow()
        {
            if (CGameMaster.Instance.MoudlePlay.theCurShowState > E_MainCenterBtnState.Common && m_lMainOperaBtnPanelListButton != null)
            {
                for (int i = 0; i < m_lMainOperaBtnPanelListButton.Count; i++)
                {
                    m_lMainOperaBtnPanelListButton[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// A state at or below Common is lifted to exactly Common, and higher states are left as
        /// they are. This happens even when the motoring window check below then drops the info
        /// without storing it.
        /// </summary>
        private void AddMainOperaBtn(CMainOperaBtnInfo OperaBtnInfo)
		{
            if (CGameMaster.Instance.MoudlePlay.theCurShowState <= E_MainCenterBtnState.Common)
            {
                CGameMaster.Instance.MoudlePlay.theCurShowState = E_MainCenterBtnState.Common;
            }

            if (m_iUiLogic.MoudlePlay.MainMotoringWindowLogic.IsShowing)
            {
                return;
            }

            // The lists are recreated if null, so the adds below cannot fail on a null list.
            if (m_lMainOperaBtnInfo == null)
            {
                m_lMainOperaBtnInfo = new List<CMainOperaBtnInfo>();
            }

            if (m_lMainOperaBtnPanelListButton == null)
            {
                m_lMainOperaBtnPanelListButton = new List<UiMainOperaBtnPanel>();
            }


            // INSTANCE_FUNC and INSTANCE_TOUCHSCRREN share one slot. An incoming info of either
            // type overwrites every stored info of either type instead of being appended. For
            // example, with [A(CLICK_INTERACTIVE), B(INSTANCE_FUNC)], adding
            // C(INSTANCE_TOUCHSCRREN) gives [A, C].
            bool btrue = true;
            if (OperaBtnInfo.OperaBtnType == E_MainOperaBtnType.INSTANCE_FUNC || OperaBtnInfo.OperaBtnType == E_MainOperaBtnType.INSTANCE_TOUCHSCRREN)
            {
                for (int i = 0; i < m_lMainOperaBtnInfo.Count; i++)
                {
                    if (m_lMainOperaBtnInfo[i].OperaBtnType == E_MainOperaBtnType.INSTANCE_FUNC || m_lMainOperaBtnInfo[i].OperaBtnType == E_MainOperaBtnType.INSTANCE_TOUCHSCRREN)
                    {
                        m_lMainOperaBtnInfo[i] = OperaBtnInfo;
                        btrue = false; 
                    }
                }
            }

            if (btrue)
            {
                m_lMainOperaBtnInfo.Add(OperaBtnInfo);
                   
            }
            // While the main skill UI is showing, an add sends Hide_Deadth with false. Both
            // removal paths send true.
            if (m_iUiLogic.MoudlePlay.UIMainSkill.IsShowing && m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide != null)
            {
                m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.Hide_Deadth, false);
            }


            RefreshList();

        }

        /// <summary>
        /// Index 0 is centred, index 1 is 100 units right, and every other index is 100 units left.
        /// With three buttons that gives middle, right and left.
        /// </summary>
        Vector3 GetAddPos(int Index)
        {
            if (Index == 0)
            {
                return new Vector3(0, 0, 0);
            }
            else if (Index == 1)
            {
                return new Vector3(100, 0, 0);
            }
            return new Vector3(-100, 0, 0);
        }

		
		/// <summary>
		/// The previous show state is restored only if the current one is at or below Common. The
		/// repeating refresh is not stopped, but with an empty info list it has nothing to apply.
		/// </summary>
		private void RemoveAllMainOperaBtn()
		{
            ToolsForUI.ClearPanelList(ref m_lMainOperaBtnPanelListButton, m_iUiLogic);

			if (m_lMainOperaBtnInfo != null)
			{
				m_lMainOperaBtnInfo.Clear();
			}
            if (CGameMaster.Instance.MoudlePlay.theCurShowState <= E_MainCenterBtnState.Common)
            {
                CGameMaster.Instance.MoudlePlay.theCurShowState = CGameMaster.Instance.MoudlePlay.last_theCurShowState;
            }
            if (m_iUiLogic.MoudlePlay.UIMainSkill.IsShowing && m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide != null)
            {
                m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.Hide_Deadth, true);
            }
            
		}

		/// <summary>
		/// Returns early on a null info list. The panel list is assumed to be non-null here.
		/// </summary>
		private void RemoveMainOperaBtn(E_MainOperaBtnType type)
		{
			if (m_lMainOperaBtnInfo == null)
			{
				return;
			}
			// Only infos of the type that the logic no longer lists go, so another button of the
			// same type stays; i steps back after RemoveAt(i) to check the item shifted into i.
			// Panel i is removed alongside info i to keep the lists aligned.
			for (int i = 0; i < m_lMainOperaBtnInfo.Count; i++)
			{
				if (m_lMainOperaBtnInfo[i].OperaBtnType == type && !m_iUiLogic.MainOperaBtnInfoList.Contains(m_lMainOperaBtnInfo[i]))
				{
					m_lMainOperaBtnInfo.RemoveAt(i);
					if (m_lMainOperaBtnPanelListButton.Count > i)
					{
						m_iUiLogic.RemovePanel(m_lMainOperaBtnPanelListButton[i].gameObject);
						m_lMainOperaBtnPanelListButton.RemoveAt(i);
					}
					i--;
				}
			}
            // Sent after every removal pass, even when nothing matched.
            if (m_iUiLogic.MoudlePlay.UIMainSkill.IsShowing && m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide != null)
            {
                m_iUiLogic.MoudlePlay.UIMainSkill.EvtShowOrHide(UiMainSkillLogic.ShowOrHideLogicType.Hide_Deadth, true);
            }
			RefreshList();
		}
		
		/// <summary>
		/// Called after every add and every removal.
		/// </summary>
		private void RefreshList()
		{
			RefreshListFunc();
		
			// Besides the immediate refresh, restarts the one looping 0.3 second callback on m_timer
			// that keeps re-applying the list.
			TimeCallBack.Stop(aInfo);
			aInfo = TimeCallBack.BeginForNormalCallBack(m_timer, 0.3f, RefreshListEveryFrame, TimeCallBack.E_Style.E_Style_Repeat);
			
		}
        /// <summary>
        /// Handle of the current repeating callback, kept so the next RefreshList can stop it
        /// before starting a new one.
        /// </summary>
        TimeCallBack.CNormalCallBackInfo aInfo;

		/// <summary>
		/// For each of the first three infos, an index past the panel count means a panel is loaded
		/// under m_aMainOperaBtnParent. It is then initialised, given the info and a position, and
		/// appended, so it lands at index i. An existing panel only gets the info and position
		/// re-applied. A failed load, or a prefab without UiMainOperaBtnPanel (which is then
		/// removed), ends the pass. Panels past the info count are left untouched.
		/// </summary>
		private void RefreshListFunc()
		{
			for (int i = 0; i < m_lMainOperaBtnInfo.Count; i++)
			{
				if (i >= 3)
				{
					return;
				}
				if (i < 3 && m_lMainOperaBtnPanelListButton.Count <= i)
				{
					GameObject obj = m_iUiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/InteractionButtonWindow_ButtonModel.prefab", m_aMainOperaBtnParent);
					if (null == obj)
					{
						return;
					}
					UiMainOperaBtnPanel UI = obj.GetComponent<UiMainOperaBtnPanel>();
					if (UI != null)
					{
						UI.Init(m_iUiLogic);
						UI.SetOperaInfo(m_lMainOperaBtnInfo[i]);
						Vector3 Pos = GetAddPos(i);
						UI.transform.localPosition = Pos;
						m_lMainOperaBtnPanelListButton.Add(UI);
					}
					else
					{
						BLog.E("Assets/Source_UI/UISource/Source_Prefab/package_ui_InteractionButtonWindow/InteractionButtonWindow_ButtonModel.prefab" + "Can't Find <UiMainOperaBtnPanel> Script");
						m_iUiLogic.RemovePanel(obj);
						return;
					}
				}
				else if(m_lMainOperaBtnPanelListButton.Count > i)
				{
						m_lMainOperaBtnPanelListButton[i].SetOperaInfo(m_lMainOperaBtnInfo[i]);
                        Vector3 Pos = GetAddPos(i);
						m_lMainOperaBtnPanelListButton[i].transform.localPosition = Pos;
				}
			}
		}

		/// <summary>
		/// Target of the repeating timer. Its argument is ignored.
		/// </summary>
		private void RefreshListEveryFrame(object obj)
		{
			RefreshListFunc();
		}

     
		/// <summary> 获取固定点的坐标 </summary>
		private Vector3 GetCricleEightPos(int index)
		{
			float fDis = m_aCircleR / Mathf.Sqrt(2);

			switch (index)
			{
				case 0:
				{
					return new Vector3(m_aCircleR, 0, 0);
				}
					
				case 1:
				{
					return new Vector3(fDis, fDis, 0);
				}
					
				case 2:
				{
					return new Vector3(0, m_aCircleR, 0);
				}
					
				case 3:
				{
					return new Vector3(-fDis, fDis, 0);
				}
					
				case 4:
				{
					return new Vector3(-m_aCircleR, 0, 0);
				}
					
				case 5:
				{
					return new Vector3(-fDis, -fDis, 0);
				}
					
				case 6:
				{
					return new Vector3(0, -m_aCircleR, 0);
				}
					
				case 7:
				{
					return new Vector3(fDis, -fDis, 0);
				}
					
			}
			return Vector3.zero;
		}
        
        
		/// <summary>
		/// Measures targetPos as a clockwise bearing from +y. Vector2.Angle gives 0 to 180 degrees,
		/// which is mirrored to 180 to 360 when x &lt; 0. It then subtracts angle, wraps negative
		/// results by adding 360, and returns the point at radius m_aCircleR on that bearing, with
		/// x = sin and y = cos. For example, target (1,0) with angle 30 gives bearing 90, then 60,
		/// which yields about (0.26, 0.15, 0) for r = 0.30.
		/// </summary>
		private Vector3 GetCurVectorByTargetPosAndAngle(Vector3 targetPos, float angle)
		{
			float angle2 = Vector2.Angle(targetPos - Vector3.zero, new Vector2(0, 1));
			if (targetPos.x < 0)
			{
				angle2 = 360f - angle2;
			}
			angle2 -= angle;
			if (angle2 < 0)
			{
				angle2 += 360f;
			}
			float fRad = angle2 * Mathf.PI / 180.0f;
			Vector2 pos = new Vector2(Mathf.Sin(fRad), Mathf.Cos(fRad));
			pos *= m_aCircleR;
			pos += Vector2.zero;
			return pos;
		}


        }


		
		
       
}
