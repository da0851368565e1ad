/*
 * Fills one row of the union teaching request list from a CUnionTeachApplyMemberInfo and reports
 * clicks on its accept/teach button. SetData stores the info first and then runs each private
 * setter in turn, so every setter reads the stored m_oInfo and must run after it is set. The
 * owning list subscribes to EvtOnClickAcceptBtn and reads RoleId to learn which member was chosen.
 * Release clears that subscription so a reused row can be rebound.
 */
using LiteExtra;
using RENLABEX.UI;
using RENLABEX.Game;
using RENLABEX.Data;
using message;
using UnityEngine;

namespace RENLABEX.Ui
{
	[BomberUiPanelEditor]
	public class UiUnionTeachApplyItemPanel : NGUIDesignerBase
	{
		#region 控件变量

        /// <summary>
        /// 玩家的等级
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的等级")]
		private UILabel LevelLabel;

        /// <summary>
        /// 玩家的巅峰等级标志
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的巅峰等级标志")]
		private GameObject LevelPeak;

        /// <summary>
        /// 玩家的头像
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的头像")]
		private UISprite HeadSprite;

        /// <summary>
        /// 玩家的名字
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的名字")]
		private UILabel NameLabel;

        /// <summary>
        /// 玩家的剩余传授次数
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的剩余传授次数")]
		private UILabel CountLabel;

        /// <summary>
        /// 玩家的阵营
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的阵营")]
		private UISprite ZhenYingSprite;

        /// <summary>
        /// 玩家的性别
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("玩家的性别")]
		private UISprite XingBieSprite;

        /// <summary>
        /// 接受/传授按钮文字
        /// </summary>
		[UnityEngine.SerializeField][UnityEngine.Tooltip("接受/传授按钮文字")]
		private UILabel BtnLabel;
		#endregion

        #region 自己添加的委托和脚本
        /// <summary>
        /// Raised by OnClickAcceptBtn with this row as the argument; it stays null until a listener
        /// is added, and Release sets it back to null.
        /// </summary>
        public delegate void DgtOnClickAcceptBtn( UiUnionTeachApplyItemPanel _panel );
        public DgtOnClickAcceptBtn EvtOnClickAcceptBtn;

        //ui逻辑脚本
        public BomberUiLogicBase ParentLogic = null;
        #endregion

        #region 自己添加的变量
        /// <summary>
        /// The member this row shows; it is null until SetData runs, and RoleId depends on that.
        /// </summary>
        private CUnionTeachApplyMemberInfo m_oInfo = null; 
		#endregion

        #region UI面板函数回调
        /// <summary>
        /// Returns -1 while no member is bound, and the list treats -1 as a row without data.
        /// </summary>
        public int RoleId
        {
            get
            {
                if(m_oInfo != null)
                {
                    return m_oInfo.m_iRoleId;
                }
                else
                {
                    return -1;
                }
            }
        }
        /// <summary>
        /// _info must not be null, because its fields are read right after it is stored. Calling
        /// this again on the same row overwrites every label and sprite from the new info.
        /// </summary>
        public void SetData( CUnionTeachApplyMemberInfo _info )
        {
            m_oInfo = _info;

            //玩家名字
            SetNameLabel( m_oInfo.m_sName );
            
            //玩家等级
            SetLevel();

            //玩家阵营
            SetZhenYingSprite();

            //玩家性别
            SetXingBieSprite();

            //剩余传授
            SetCountLabel( GetTeachCountStr() );

			//设置名字
			if (BtnLabel != null)
            {
                // An m_iIsTran of 0 selects text 90098144; any other value selects 90098145.
                BtnLabel.text = m_oInfo.m_iIsTran == 0 ? CTools.GetTextByStrID(90098144) : CTools.GetTextByStrID(90098145); ;
            }

            //玩家头像
            SetHeadIcon();
        }

		/// <summary>
		/// 释放面板
		/// </summary>
		public override void Release()
		{
            // Dropping every handler here lets the list call Release before rebinding a row and
            // then add its own handler once, without stacking earlier ones.
            EvtOnClickAcceptBtn = null;
			base.Release ();
		}
		#endregion




        #region "工具"
		/// <summary>
		/// 获得文字ID内容的字符串
		/// </summary>
		private string GetTxtStr(int _txtId, params object[] param)
		{
			// An unknown text id yields an empty string. A known one becomes the format pattern,
			// so a pattern "{0}/{1}" with 3 and 5 gives "3/5".
			if(AData<TxtData>.Dict.ContainsKey(_txtId))
			{
				return string.Format( AData<TxtData>.Dict[_txtId].Txt, param );
			}
			return string.Empty;
		}

		private string GetTeachCountStr()
		{
			// States 0 and 1 both build text 90095349 from m_iTranNum and the value of
			// Getteach_times_teacher(-1). Any other state returns a fixed error message instead.
			if(m_oInfo.m_iIsTran == 0)
            {             
                return GetTxtStr( 90095349, m_oInfo.m_iTranNum,CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(-1));
            }
            else if(m_oInfo.m_iIsTran == 1)
            {
				return GetTxtStr( 90095349, m_oInfo.m_iTranNum,CGameMaster.Instance.MoudlePlay.LogicUnion.Getteach_times_teacher(-1));
            }
            else
            {
                return "状态错误  根本不能传授！！！";
            }
		}

		private void SetUISprite(UISprite m_sprite,int sourceID)
		{
			if(m_sprite != null)
			{
				// The icon is set only when the sprite, its SourceData entry and that entry's
				// SourcePath are all non-null; otherwise the sprite is left as it was.
				if(AData<SourceData>.Dict[sourceID] != null)
				{
					if(AData<SourceData>.Dict[sourceID].SourcePath != null)
					{
                        SetIcon( m_sprite, AData<SourceData>.Dict[sourceID].SourcePath, null, false );
					}else
					{
					}
				}else
				{
				}
			}else
			{
			}
		}
		#endregion


		#region "Button逻辑"
        [BomberUiMethodEditor]
        private void OnClickAcceptBtn()
        {
            if(EvtOnClickAcceptBtn != null)
            {
                EvtOnClickAcceptBtn( this );
            }    
        }
		#endregion

		#region "私有Function"

        /// <summary>
        /// 玩家头像
        /// </summary>
        private void SetHeadIcon()
        {
            // The head picture comes from the RoleBase entry keyed by m_iCareer, chosen for the
            // member's sex cast to E_Sex. An unknown career leaves the sprite unchanged.
            if(AData<RoleBase>.Dict.ContainsKey( m_oInfo.m_iCareer ))
            {
                RoleBase rb = null;
                if(AData<RoleBase>.Dict.TryGetValue( m_oInfo.m_iCareer, out rb ))
                {
                    SetIcon( HeadSprite, rb.GetHeadIconBySex( (E_Sex)m_oInfo.m_iSex ), null, false );
                }
            }
        }

        /// <summary>
        /// 活动等级
        /// </summary>
        private void SetLevel()
        {
            int iLvlNum = 0;
            // Fills iLvlNum through ref from the normal and peak levels and returns whether the
            // peak level applies. The label shows iLvlNum and the peak marker follows the flag.
            bool bIsPeakLvl = CommonLogicDesigner.GetOtherPlayerLevel( m_oInfo.m_iMemberLevel, m_oInfo.m_iMebmerPeakLevel, ref iLvlNum );
            //巅峰等级标志
            if (LevelPeak != null)
            {
                LevelPeak.SetActive(bIsPeakLvl);
            }
            SetLevelLabel(iLvlNum.ToString());
        }

		/// <summary>
		/// 设置玩家等级
		/// </summary>
		private void SetLevelLabel(string _str = "")
        {
			if (LevelLabel != null)
			{
                LevelLabel.text = _str;
			}
        }

        /// <summary>
        /// 设置名字
        /// </summary>
        /// <param name="_str"></param>
        private void SetNameLabel(string _str = "")
        {
            if(NameLabel != null)
            {
                NameLabel.text = _str;
            }
        }

        /// <summary>
        /// 设置传授次数
        /// </summary>
        /// <param name="_str"></param>
        private void SetCountLabel(string _str = "")
        {
            if (CountLabel != null)
            {
                // The label is hidden before its text is set, so the count text is filled in but
                // not shown by this call.
                ToolsForUI.FastSetActive(CountLabel.gameObject, false);
                CountLabel.text = _str;
            }
        }

        /// <summary>
        /// 设置阵营
        /// </summary>
        private void SetZhenYingSprite()
        {
            if(ZhenYingSprite != null)
            {
                ToolsForUI.FastSetActive(ZhenYingSprite, true);
            }
			
            // Careers 1 and 2 each get a fixed faction icon; any other career hides the sprite
            // that was just made active above.
            if(m_oInfo.m_iCareer == 1)
            {
                SetIcon( ZhenYingSprite, 91201106, null, false );
            }
            else if(m_oInfo.m_iCareer == 2)
            {
                SetIcon( ZhenYingSprite, 91201105, null, false );
            }
            else
            {
                if (ZhenYingSprite != null)
                {
                    ToolsForUI.FastSetActive(ZhenYingSprite, false);
                }
            }

        }

        /// <summary>
        /// 设置性别
        /// </summary>
        private void SetXingBieSprite()
        {
            if(XingBieSprite != null)
            {
                // Turning the object off and then on again leaves it visible, whatever its earlier
                // state.
                CommonDesigner.SetObjectVisable(XingBieSprite.gameObject, false);
                CommonDesigner.SetObjectVisable(XingBieSprite.gameObject, true);
            }
            if(m_oInfo.m_iSex == 0)
            {
                SetUISprite(XingBieSprite, 91202386);
            }
            else
            {
                SetUISprite(XingBieSprite, 91202387);
            }
        }
		#endregion
	}
}
