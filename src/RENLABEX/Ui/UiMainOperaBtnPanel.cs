/*
 * A single interaction button panel. Init binds it to UiMainOperaBtnLogic and subscribes it to the
 * logic's auto-pick event and to its own click. SetOperaInfo stores a CMainOperaBtnInfo and fills
 * the icon, the optional switch effect and the description text chosen by button type. A click,
 * the logic's auto-pick event, or a three-second countdown that runs in the first world all go
 * through OnClickMe, which passes the stored info to OperaMainBtn. Release removes the
 * subscriptions and clears the logic reference.
 */
using System;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteCommon;



namespace RENLABEX.Ui
{
        [BomberUiPanelEditor]
		public class UiMainOperaBtnPanel : NGUIPanelBase
        {
            /// <summary>
            /// Set by Init and cleared by Release. OnClickMe checks it for null.
            /// </summary>
            UiMainOperaBtnLogic m_iUiLogic;

		
		[SerializeField]
		private UISprite m_sprItemIcon;
        
		[SerializeField]
        [Tooltip("描述")]
		private UILabel m_uiDescription;

        float m_vecStartRotation;
		public float StartRotation { get { return m_vecStartRotation; } set { m_vecStartRotation = value; } }

		/// <summary>
		/// Null until SetOperaInfo is first called, so clicks before then do nothing.
		/// </summary>
		CMainOperaBtnInfo m_aMainOperaBtnInfo;
        
		
		[SerializeField]
        [Tooltip("特殊情况下显示的特效效果（如点穴）")]
		private GameObject m_uiEffectSwitch;

        const int nAcupunctureEffectId = 91101014;                              //穴位开关特效Id

        GameObject mEffectObj;

		/// <summary>
		/// Makes the effect load at most once per Init/Release cycle. Release resets it so a reused
		/// panel can load the effect again.
		/// </summary>
		bool bOrgan_InstanceEntry = false;
			
		/// <summary> Button调显隐的时间节点 </summary>
		private float m_fTime = 3f;

		/// <summary>
		/// Removing each handler before adding it keeps a single subscription if Init runs more
		/// than once on the same panel.
		/// </summary>
		public void Init(UiMainOperaBtnLogic _iLogic)
        {
            base.Init();
		
			m_fTime = 3f;

            m_iUiLogic = _iLogic;
            m_iUiLogic.EventAutoPick -= AutoPick;
            m_iUiLogic.EventAutoPick += AutoPick;

            UIEventListener.Get(gameObject).onClick -= OnClickMe;

            UIEventListener.Get(gameObject).onClick += OnClickMe;

        }

        public override void Release()
        {
			
            UIEventListener.Get(gameObject).onClick -= OnClickMe;
			bOrgan_InstanceEntry = false;

            m_iUiLogic.EventAutoPick -= AutoPick;
            m_iUiLogic = null;

            base.Release();
        }

		
		void Update()
		{
			// Only in the first world the button presses itself after the countdown; m_fTime is
			// reset after each press, so it fires at most once per countdown.
			if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.World != null && CGameMaster.Instance.MoudlePlay.World.IsFirstWorld())
			{
				// Counting down with Time.deltaTime keeps the countdown in seconds whatever the
				// frame rate.
				m_fTime -= Time.deltaTime;
				if(m_fTime <= 0f)
				{
					m_fTime = 3f;
					OnClickMe(null);
				}
			}
		}
		
		/// <summary> 通过MainOperaBtnInfo设置具体信息，包括Icon和描述文本</summary>
		public void SetOperaInfo(CMainOperaBtnInfo _Info)
		{
			// A null info is ignored, and the previous info stays active.
			if (_Info == null)
			{
				return;
			}

			// Each time an info is applied, the auto-press countdown restarts from 3 seconds.
			m_fTime = 3f 	;
			
			m_aMainOperaBtnInfo = _Info;
			// A string first parameter is used as an icon name. Any other value is unboxed as an
			// int icon id.
			if (m_aMainOperaBtnInfo.parasArr != null && m_aMainOperaBtnInfo.parasArr.Length > 0)
			{
				if (m_aMainOperaBtnInfo.parasArr[0] is string)
				{
                    this.SetIcon(m_sprItemIcon, m_aMainOperaBtnInfo.parasArr[0] as string);
                }
                else
                {
                    this.SetIcon(m_sprItemIcon, (int)m_aMainOperaBtnInfo.parasArr[0]);
                }
			}
			//特殊情况下的特效
			if (m_aMainOperaBtnInfo.parasArr != null && m_aMainOperaBtnInfo.parasArr.Length >= 2 && m_aMainOperaBtnInfo.parasArr[1] is COrganSpriteBase)
			{
				bool bIsAcupunctureTure = (m_aMainOperaBtnInfo.parasArr[1] as COrganSpriteBase).TemplateData.type == 23;
				
				CommonDesigner.SetObjectVisable(m_uiEffectSwitch, bIsAcupunctureTure);

                if (bIsAcupunctureTure)
                {
                    InitEffect();
                }
			}
			else
			{
				CommonDesigner.SetObjectVisable(m_uiEffectSwitch, false);
			}
			TxtData data = null;
			string sOPtxt = String.Empty;
			if(m_uiDescription != null)
		    {
		        //根据条目创建不同的Panel
		        switch (_Info.OperaBtnType)
		        {
		            //进入地狱
		            case E_MainOperaBtnType.TAN_SUO_DI_YU:
					{
						TxtData.Dict.TryGetValue(90094613, out data);
					}
		                break;
		            //解救女巫
		            case E_MainOperaBtnType.TAN_SUO_NV_WU:
					{
						TxtData.Dict.TryGetValue(90094614, out data);
					}
		                break;
		            //解救丑女
		            case E_MainOperaBtnType.TAN_SUO_CHOU_NV:
					{
						TxtData.Dict.TryGetValue(90094615, out data);
					}
		                break;
		            //点击交互
		            case E_MainOperaBtnType.CLICK_INTERACTIVE:
					{
						
						// An organ in the second parameter supplies its own operate_pre_txt.
						// Otherwise the default text id is used.
						if (m_aMainOperaBtnInfo.parasArr[1] is COrganSpriteBase)
						{
							sOPtxt = CTools.GetTextByStrID((m_aMainOperaBtnInfo.parasArr[1] as COrganSpriteBase).TemplateData.operate_pre_txt);							
						}
						else
						{
							TxtData.Dict.TryGetValue(90094613, out data);
						}
						
					}
						break;
		            //吃盐
		            case E_MainOperaBtnType.EAT_SALT:
					{
						TxtData.Dict.TryGetValue(90094619, out data);
					}
                    
		                break;
                    //轮盘抽奖
                    case E_MainOperaBtnType.LPCJ:
                        {
                            TxtData.Dict.TryGetValue(90095926, out data);
                        }

                        break;
                    //自动攻击
                    case E_MainOperaBtnType.INSTANCE_FUNC:
					{
						TxtData.Dict.TryGetValue(90094617, out data);
					}
                        break;
                    //触屏玩法
                    case E_MainOperaBtnType.INSTANCE_TOUCHSCRREN:
					{
						TxtData.Dict.TryGetValue(90094618, out data);
					}
                        break;
                    //自动捡货
                    case E_MainOperaBtnType.INSTANCE_PICK_GOOD:
					{
						TxtData.Dict.TryGetValue(90094613, out data);
					}
                        break;
                    //塞尔营地复活
                    case E_MainOperaBtnType.SERE_RIVE:
                        // The text id here comes from GameConfigData's reborn_txt instead of a
                        // fixed number.
                        TxtData.Dict.TryGetValue(GameConfigData.Get().reborn_txt, out data);
                        break;
		            default:
					{
						TxtData.Dict.TryGetValue(90094613, out data);
					}
                        break;
		        }



		        // Priority: organ text if it is non-empty, then the found TxtData, and finally the
		        // default id through CTools when the lookup found nothing.
		        if (!string.IsNullOrEmpty(sOPtxt))
		        {
		            m_uiDescription.text = sOPtxt;
		        }
				else if (data != null)
		        {
		            m_uiDescription.text = data.Txt;
		        }
				else
				{
					m_uiDescription.text = CTools.GetTextByStrID(90094613);
				}
		    }
        }
        
		/// <summary>
		/// Does nothing once the effect is loaded or when there is no switch object.
		/// </summary>
		private void InitEffect()
		{
			if(!bOrgan_InstanceEntry && m_uiEffectSwitch != null)
			{
                UiLogic.LoadUiEffect(nAcupunctureEffectId, m_uiEffectSwitch, 1.0f);
				bOrgan_InstanceEntry = true;
			}
		}
        
		/// <summary>
		/// The GameObject argument is unused. Update and AutoPick pass null.
		/// </summary>
		private void OnClickMe(GameObject go)
		{
			if (m_iUiLogic != null && m_aMainOperaBtnInfo != null)
			{
				m_iUiLogic.OperaMainBtn(m_aMainOperaBtnInfo);
			}
		}

       
        /// <summary>
        /// Raised by the logic for every subscribed panel, so each one presses its own stored info.
        /// </summary>
        private void AutoPick()
        {
            if (m_iUiLogic != null)
            {
                OnClickMe(null);
            }
        }
        }
	
}
