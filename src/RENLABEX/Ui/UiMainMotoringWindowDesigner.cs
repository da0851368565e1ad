/*
 * Drives the vehicle HUD from its window logic. Init takes the typed logic from UiLogic and
 * subscribes to the function table window's interactive event, closing that window if it is open.
 * It then hands the logic to the car info and car skill panels and runs the self-enter-scene step
 * at once, or waits for the world's event if the player is not in the world yet. OnGetOnResult
 * picks up the controller's current vehicle, routes its skill cooldown event to the skill panel
 * and sets up both panels. Endurance, attack and energy changes on the logic's car are forwarded
 * to the info panel, and Release undoes each subscription and assignment made here.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using UnityEngine.UI;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    //主ui使用
    public class UiMainMotoringWindowDesigner : NGUIDesignerBase
    {
        
    //载具技能
        [SerializeField]
        [Tooltip("载具技能")]
        public UiMainCarSkillPanel	m_objCarSkillInfo;
    //载具基础信息
        [SerializeField]
        [Tooltip("载具头像")]
        private UiMainCarInfoPanel m_uiMainCarInfoPanel;

        /// <summary>
        /// Release passes this timer to TimeCallBack.StopAllSelf.
        /// </summary>
        private TimeCallBack.Timer		m_uiTimer = new TimeCallBack.Timer();


        /// <summary>
        /// Set in OnGetOnResult. Its MechSkill.EventSkillStartCD is assigned rather than added to,
        /// so Release sets that event to null to detach RefreshCarSkillCD.
        /// </summary>
        CCarSprite m_aCarSprite;

        /// <summary>
        /// Null when UiLogic is not a UiMainMotoringWindowLogic. Init then skips all wiring and
        /// only calls base.Init, and Release skips the matching teardown.
        /// </summary>
        private UiMainMotoringWindowLogic	m_Logic;


        /// <summary>
        /// Each tween plays forward when the function table window reports true and plays in
        /// reverse when it reports false.
        /// </summary>
        [SerializeField]
        [Tooltip("MainWnd MenuBtn 需要显隐的按钮Tween")]
        private List<TweenPosition> m_ltMainMenuBtnInteractive;
        public UiMainMotoringWindowDesigner () : base()
        {
        }

	    /// <summary>
	    /// True adds and false removes the same handler. The null checks along the chain make
	    /// either call do nothing when the function table window is absent.
	    /// </summary>
	    private void RegistAction(bool _bool)
	    {
		    if (_bool)
		    {
			    if (m_Logic != null && m_Logic.MoudlePlay != null && m_Logic.MoudlePlay.FunctiontableWindow != null)
			    {
                    m_Logic.MoudlePlay.FunctiontableWindow.EventWndInteractive += HideOrShowBtnBy_MainWndMenuBtn;
			    }
		    }
		    else
		    {
			    if (m_Logic != null && m_Logic.MoudlePlay != null && m_Logic.MoudlePlay.FunctiontableWindow != null)
			    {
				    m_Logic.MoudlePlay.FunctiontableWindow.EventWndInteractive -= HideOrShowBtnBy_MainWndMenuBtn;
			    }
		    }
	    }

        public override void Init()
        {
            m_Logic = UiLogic as UiMainMotoringWindowLogic;
		    if (m_Logic != null)
		    {
				RegistAction(true);

                //加载MainMoudle和UiMainSkillWindow时，打开FunctiontableWindow，因执行顺序会卡主
                if (m_Logic.MoudlePlay.FunctiontableWindow.IsShowing)
                {
                    m_Logic.MoudlePlay.FunctiontableWindow.Close();
                }


			    // Each panel gets both the untyped UiLogic and the typed logic.
			    if (m_uiMainCarInfoPanel != null)
			    {
				    m_uiMainCarInfoPanel.UiLogic = UiLogic;
				    m_uiMainCarInfoPanel.Initlogic(m_Logic);
			    }

                //载具技能
                if (m_objCarSkillInfo != null)
                {
                    m_objCarSkillInfo.UiLogic = UiLogic;
                    m_objCarSkillInfo.InitLogic(m_Logic);
                }
                // When Self already exists the handler runs immediately. Otherwise it waits for
                // EventSelfEnterScene, which Release unsubscribes.
                if (m_Logic.MoudlePlay.World != null && m_Logic.MoudlePlay.World.Self != null)
                {
                    OnSelfEnterScene();
                }
                else
                {
                    m_Logic.MoudlePlay.World.EventSelfEnterScene += this.OnSelfEnterScene;
                }
			    m_Logic.EventHide += Hide;
                // Runs once during Init so that a vehicle the player is already riding is shown
                // without waiting for an event.
                OnGetOnResult();

            }
            base.Init();
        }

        /// <summary>
        /// Passes the logic's EventHide flag straight to SetHideSceneTween.
        /// </summary>
        private void Hide(bool key)
        {
            SetHideSceneTween(key);
        }

        /// <summary>
        /// ReleaseCarInfo reads m_Logic, so it has to run before m_Logic is cleared at the end.
        /// </summary>
        public override void Release()
        {
		    if (m_Logic != null)
		    {
                if (m_Logic.MoudlePlay.World != null)
                {
                    m_Logic.MoudlePlay.World.EventSelfEnterScene -= this.OnSelfEnterScene;
                }
			    m_Logic.EventHide -= Hide;

                if (m_uiMainCarInfoPanel != null)
                {
                    m_uiMainCarInfoPanel.Release();
                }
			    if (m_objCarSkillInfo != null)
			    {
				    m_objCarSkillInfo.Release();
			    }

                TimeCallBack.StopAllSelf(m_uiTimer);

			    RegistAction(false);
			    ReleaseCarInfo();
            }
            if (m_aCarSprite != null)
            {
                m_aCarSprite.MechSkill.EventSkillStartCD = null;
                m_aCarSprite = null;
            }
            m_Logic = null;
            base.Release();
        }
     
        /// <summary>
        /// Binds the car's property callbacks before the base class handles scene entry.
        /// </summary>
        public override void OnSelfEnterScene()
        {
            BindCarSkillChange();
            base.OnSelfEnterScene();
        }

        /// <summary>
        /// If VehicleActor is not a CCarSprite, m_aCarSprite becomes null. The skill panel is still
        /// set up, but the info panel is only set up when a car with TemplateData is present.
        /// </summary>
        void OnGetOnResult( )//骑上载具或骑下载具
        {
            m_aCarSprite = m_Logic.MoudlePlay.World.SelfController.VehicleActor as CCarSprite;
            if (m_aCarSprite != null)
            {
                m_aCarSprite.MechSkill.EventSkillStartCD = RefreshCarSkillCD;
            }
		    if (m_objCarSkillInfo != null)
		    {
			    m_objCarSkillInfo.Setup();
		    }
		    if (m_uiMainCarInfoPanel != null && m_aCarSprite != null && m_aCarSprite.TemplateData != null)
		    {
			    m_uiMainCarInfoPanel.Setup(m_aCarSprite.TemplateData);
		    }
        }
		 
	    /// <summary>
	    /// The old and new values are ignored, and the panel call takes no arguments. This handler
	    /// is registered for both CurEndure and PHYATK.
	    /// </summary>
	    private void OnCarHpChange(float fOld ,float fNew)
	    {
            m_uiMainCarInfoPanel.OnCarHpChange();
	    }

        /// <summary>
        /// Registered for both E_CurEnergy and E_MaxEnergy. Both values are ignored.
        /// </summary>
        private void OnCarEnereyChange(float fOld, float fNew)
        {
            m_uiMainCarInfoPanel.OnCarMpChange();
        }


        /// <summary>
        /// 释放载具数据
        /// </summary>
	    private void ReleaseCarInfo()
	    {
            if (m_Logic.CarSprite != null && m_Logic.CarSprite.SpriteType == CSprite.ESpriteType.Car)
            {
                m_Logic.CarSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.CurEndure, OnCarHpChange);
                m_Logic.CarSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.PHYATK, OnCarHpChange);

                m_Logic.CarSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurEnergy, OnCarEnereyChange);
                m_Logic.CarSprite.MechPropertyFight.DelPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_MaxEnergy, OnCarEnereyChange);

            }
	    }
      
	    /// <summary>
	    /// Registers only when the logic's CarSprite exists and is of sprite type Car. Calling it
	    /// twice without ReleaseCarInfo adds each callback again.
	    /// </summary>
	    private void BindCarSkillChange()
	    {
            if (m_Logic.CarSprite != null && m_Logic.CarSprite.SpriteType == CSprite.ESpriteType.Car)
            {
                m_Logic.CarSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.CurEndure, OnCarHpChange);
                m_Logic.CarSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.PHYATK, OnCarHpChange);

                m_Logic.CarSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_CurEnergy, OnCarEnereyChange);
                m_Logic.CarSprite.MechPropertyFight.AddPropertyFightChangeCB(CPropertyFightMechanism.TPropertyType.E_MaxEnergy, OnCarEnereyChange);
            }
	    }

     

        /// <summary> 玩家点击载具技能</summary>
	    private void OnShowCarSkill(object iTarget) 
	    {
            SetHideSceneTween(true);
	    }

        /// <summary>
        /// This is the handler that OnGetOnResult assigns to the car's skill cooldown event. It
        /// does nothing if there is no skill panel.
        /// </summary>
        private void RefreshCarSkillCD(int nSKillId)
        {
		    if (m_objCarSkillInfo != null)
		    {
			    m_objCarSkillInfo.RefreshSkillCD(nSKillId);
		    }
        }

		 /// <summary>
		 /// A null tween list is ignored. Every tween in the list gets the same direction.
		 /// </summary>
		 private void HideOrShowBtnBy_MainWndMenuBtn(bool _bool)
		 {
			 if (m_ltMainMenuBtnInteractive != null)
			 {
				 for (int i = 0; i < m_ltMainMenuBtnInteractive.Count; i++)
				 {
					 if (_bool == false)
					 {
						 m_ltMainMenuBtnInteractive[i].PlayReverse();
					 }
					 else
					 {
						 m_ltMainMenuBtnInteractive[i].PlayForward();
					 }
				 }
			 }
		 }
    }
}
