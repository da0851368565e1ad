/*
 * Runs the honor level-up popup. SetUp stores the honor model, logic and sprite model. It attaches
 * a charging art effect to the sprite model and starts PlayEffect. After m_fTitleEffectTime, a
 * delayed callback swaps the sparkle for the title effect, counts the fight value from old to new
 * through GsAnimationCallBack, builds one row per promotion property and starts a staged row
 * animation. That animation reuses propertyTimer and nIndex across three looping phases, each
 * stepping one row per tick. Clicks are ignored while bPlayerEffect is set, and Release stops all
 * three timer owners and removes both effects.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Data;
using LiteExtra;
using RENLABEX.Engine;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 荣耀升级界面
    /// </summary>
    public class UiHonorUpLevelPanel : NGUIPanelBase
    {
        #region UI挂件
        /// <summary>
        /// Receives the interpolated fight value that GsAnimationCallBack writes on each factor
        /// tick.
        /// </summary>
        [SerializeField, Header("这个界面的点击给选择ShieldAndClickClose")]
        [Tooltip("战斗力")]
        UILabel m_uiNowFight;

        [SerializeField]
        [Tooltip("战斗力的箭头")]
        UiArrows m_uiFightArrows;

        [SerializeField]
        [Tooltip("增长战斗力")]
        UILabel m_uiAddFight;


        /// <summary>
        /// 属性的挂点
        /// </summary>
        [SerializeField]
        [Tooltip("属性的挂点")]
        UITable m_uiPropertyTable;

        [SerializeField]
        [Tooltip("背景图片的挂点")]
        UISprite m_uiBg;

        /// <summary>
        /// 属性的开关
        /// </summary>
        [SerializeField]
        [Tooltip("属性的开关")]
        GameObject m_uiPropertySwitch;

        [SerializeField]
        GameObject m_uiSparkingSwitch;

        [SerializeField]
        [Tooltip("头衔的特效开关")]
        GameObject m_uiTitleUpLevelSwitch;

        #endregion
        #region 成员变量
        /// <summary>
        /// 聚气闪烁的时间
        /// </summary>
        [SerializeField, Tooltip("聚气特效的时间")]
        float m_fTitleEffectTime = 2.9f;

        /// <summary>
        /// 属性界面面板
        /// </summary>
        List<UiPropertyChangeListPanel> m_arrPropertyPanel;

        /// <summary>
        /// 退出升级界面
        /// </summary>
        Action EventExitUpLevel;

        /// <summary>
        /// Timer owner for the fight-value count-up. Release stops it separately from the other
        /// owners.
        /// </summary>
        TimeCallBack.Timer m_GsValueChange = new TimeCallBack.Timer();
        /// <summary>
        /// Timer owner shared by the three staged property phases. Each phase stops it before
        /// scheduling the next one, so only one loop runs at a time.
        /// </summary>
        TimeCallBack.Timer propertyTimer = new TimeCallBack.Timer();

        /// <summary>
        /// 荣耀参数
        /// </summary>
        HonorModel aHonorModel;

        /// <summary>
        /// 荣耀界面逻辑
        /// </summary>
        UiHonorMainLogic m_iUiLogic;

        /// <summary>
        /// 创建特效
        /// </summary>
        CSpriteModel m_aSpriteModel;

        /// <summary>
        /// 聚气特效数据
        /// </summary>
        SourceData m_aUpLevelEffect;

        /// <summary>
        /// 老属性值
        /// </summary>
        int m_nOldValue = 0;
        /// <summary>
        /// 新的
        /// </summary>
        int m_nNowGsValue = 0;

        /// <summary>
        /// True from SetUp until the delayed charging callback finishes. While it is true,
        /// ClickMyBack returns early so the popup cannot close mid-effect.
        /// </summary>
        bool bPlayerEffect = false;

        /// <summary>
        /// Passed by ref to both LoadUiEffect and RemoveUiEffect for the same effect id, so those
        /// calls share and update this flag.
        /// </summary>
        bool m_bTitleLevelUpEffectKey = false;

        /// <summary>
        /// Row cursor shared by SetPropertyAnim, SetArrowAnim and SetNewPropertyAnim. It is reset
        /// to 0 each time a phase starts.
        /// </summary>
        int nIndex = 0;

        #endregion

        #region NGUI函数
        /// <summary>
        /// 初始化函数
        /// </summary>
        public override void Init()
        {
            // The background type is forced before base.Init runs, whatever was set in the
            // inspector.
            if ( m_eBackgroundType != BomberUiLogicBase.E_BackGroundType.ShieldAndClickClose )
            {
                m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.ShieldAndClickClose;
            }
            base.Init();
        }

        /// <summary>
        /// 特效播放中点击无效，否则退出升级界面
        /// </summary>
        /// <param name="go"></param>
        protected override void ClickMyBack( GameObject go )
        {
            if ( bPlayerEffect ) return;

            if ( EventExitUpLevel != null )
            {
                EventExitUpLevel();
            }
        }

        /// <summary>
        /// 释放界面
        /// </summary>
        public override void Release( )
        {
            // Stops each timer owner used here: propertyTimer, this and m_GsValueChange. Stopping
            // this cancels the pending charging callback, which would otherwise fire after
            // release.
            TimeCallBack.StopAllSelf( propertyTimer );

            TimeCallBack.StopAllSelf( this );
            TimeCallBack.StopAllSelf( m_GsValueChange );

            if ( m_uiTitleUpLevelSwitch!=null )
            {
                // Guarded because the switch's transform is needed to remove the effect.
                RemoveUiEffect( 91101028, m_uiTitleUpLevelSwitch.transform, ref m_bTitleLevelUpEffectKey );
            }
            // Removes the charging art effect from the sprite model, if one was added.
            StopEffect();
            bPlayerEffect = false;
            base.Release();
        }

        public void StopEffect()
        {
            // Both references are needed. m_aUpLevelEffect is cached after the first successful
            // lookup, so if that lookup never succeeded there is nothing to remove.
            if ( m_aSpriteModel != null && m_aUpLevelEffect != null )
                m_aSpriteModel.DelArtEffect( m_aUpLevelEffect.SourcePath );
        }


        #endregion
        #region 设置界面主要函数
        /// <summary>
        /// 传入现有的荣耀参数和 角色模型 这样计算老的值和新的值
        /// </summary>
        /// <param name="honorParamModel"></param>
        /// <param name="aSpriteModel"></param>
        /// <param name="nAddFight">加上的值</param>
        /// <param name="aUiLogic"></param>
        /// <param name="_eventClose"></param>
        /// <param name="_eventUpdateHonorParam"></param>
        public void SetUp( HonorModel honorParamModel,
            CSpriteModel aSpriteModel,
            int nAddFight,
            UiHonorMainLogic aUiLogic,
            Action _eventClose,
            Action _eventUpdateHonorParam )
        {
            m_iUiLogic = aUiLogic;

            aHonorModel = honorParamModel;

            m_aSpriteModel = aSpriteModel;

            EventExitUpLevel = _eventClose;

            // Shows the increment itself, not the total.
            if ( m_uiAddFight != null )
            {
                m_uiAddFight.text = nAddFight.ToString( );
            }

            //设置上升的箭头
            if ( m_uiFightArrows != null )
            {
                m_uiFightArrows.SetUp( true );
            }

            // The old value is derived from the current total. For example, GsValue 1500 with
            // nAddFight 120 gives old 1380 and now 1500. The role info must therefore already
            // include the gain when SetUp is called.
            m_nOldValue = m_iUiLogic.MoudlePlay.RoleInfo.GsValue - nAddFight;

            m_nNowGsValue = m_iUiLogic.MoudlePlay.RoleInfo.GsValue;

            if ( m_aSpriteModel != null )
            {
                // The lookup happens once and is then cached across SetUp calls. If the id is
                // absent, no effect is added and StopEffect does nothing.
                if ( m_aUpLevelEffect == null )
                {
                    AData<SourceData>.Dict.TryGetValue( 91100915, out m_aUpLevelEffect );
                }

                if ( m_aUpLevelEffect != null )
                {
                    m_aSpriteModel.AddArtEffect( m_aUpLevelEffect.SourcePath, 0, Vector3.zero, false );
                }
            }

            // Set before PlayEffect and cleared only at the end of its delayed callback.
            bPlayerEffect = true;

            PlayEffect( _eventUpdateHonorParam );
        }

        /// <summary>
        /// 播放GS的回调计算
        /// </summary>
        /// <param name="itarget"></param>
        /// <param name="ffactor"></param>
        void GsAnimationCallBack( object itarget, float ffactor )
        {
            // Linear interpolation. With old 1380, new 1500 and factor 0.5, the value is 1440. The
            // int cast truncates any fraction.
            float mGsValue = m_nOldValue + ( m_nNowGsValue - m_nOldValue ) * ffactor;

            if ( m_uiNowFight != null )
            {
                m_uiNowFight.text = ( ( int )mGsValue ).ToString();
            }
        }
        #endregion

        #region 播放特效
        /// <summary>
        /// 播放聚气特效
        /// </summary>
        void PlayEffect( Action _eventUpdateHonorParam )
        {
            // Hidden and then shown, so the sparkle goes through a visibility change even if it
            // was already visible.
            CommonDesigner.SetObjectVisable( m_uiSparkingSwitch, false );
            CommonDesigner.SetObjectVisable( m_uiSparkingSwitch, true );
            CommonDesigner.SetObjectVisable( m_uiTitleUpLevelSwitch, false );

            CommonDesigner.SetObjectVisable( m_uiPropertySwitch, false );

            // Owned by this, so StopAllSelf(this) in Release cancels the callback if the popup
            // closes during the charge.
            TimeCallBack.BeginForNormalCallBack( this,
                m_fTitleEffectTime,
                delegate( object obj )
                {
                    CommonDesigner.SetObjectVisable( m_uiSparkingSwitch, false );
                    CommonDesigner.SetObjectVisable( m_uiTitleUpLevelSwitch, true );
                    LoadUiEffect( 91101028, m_uiTitleUpLevelSwitch.transform, ref m_bTitleLevelUpEffectKey );

                    CommonDesigner.SetObjectVisable( m_uiPropertySwitch, true );
                    // Drives GsAnimationCallBack with a factor, so the label counts from
                    // m_nOldValue to m_nNowGsValue.
                    TimeCallBack.BeginForFactorCallBack( m_GsValueChange, 1, GsAnimationCallBack );

                    // Must run before SetAnim, which animates the list this call fills.
                    InitProperty( );
                    SetAnim( );
                    //在这里弹出等级特效
                    if ( _eventUpdateHonorParam != null )
                    {
                        _eventUpdateHonorParam();
                    }
                    // Cleared last, so clicks are ignored for the whole delay and for this
                    // callback.
                    bPlayerEffect = false;
                }
                );


        }
        #endregion

        #region 属性的功能
        /// <summary>
        /// 初始化属性的改变
        /// </summary>
        void InitProperty()
        {
            // Returns before clearing anything. Rows from an earlier SetUp stay in the list, and
            // SetAnim still runs on them.
            if ( aHonorModel.HonorTempLate == null ||
                m_uiPropertyTable == null ||
                m_iUiLogic.MoudlePlay.World.Self == null ) return;

            //此时设置的是当前主角的属性值
            CPropertyFightMechanism mFightMechansim = ( m_iUiLogic.MoudlePlay.World.Self as CSprite ).MechPropertyFight;

            //清除panel集合
            ToolsForUI.ClearPanelList<UiPropertyChangeListPanel>( ref m_arrPropertyPanel, UiLogic );

            //重置面板列表
            if ( m_arrPropertyPanel == null )
                m_arrPropertyPanel = new List<UiPropertyChangeListPanel>();

            ItemNeed[] mArrProperty = aHonorModel.HonorTempLate.arrPromotionProperty;

            PropertyData aData = null;

            GameObject aObject = null;

            UiPropertyChangeListPanel aPanel = null;

            //原始属性值
            int nPropertyValue = 0;
            //现有属性值
            int nNowValue = 0;

            // Null entries and entries without PropertyData are skipped. The index i passed to
            // Setup can therefore have gaps compared with the row order.
            for ( int i = 0; i < mArrProperty.Length; i++ )
            {
                if ( mArrProperty[i] == null ) continue;

                if ( AData<PropertyData>.Dict.TryGetValue( mArrProperty[i].nItemDataID, out aData ) && aData != null )
                {
                    aObject = UiLogic.AddPanelWithPathAndLoacalData( "Assets/Source_UI/UISource/Source_Prefab/package_ui_MainWindow_PropertyChangeWindow/PropertyChangeWindow_propertylistModel.prefab", m_uiPropertyTable.transform );

                    // A load failure stops building more rows. Rows already created are kept and
                    // animated.
                    if ( aObject == null ) break;

                    aPanel = aObject.GetComponent<UiPropertyChangeListPanel>();

                    if ( aPanel == null )
                    {
                        // The loaded object has no row component, so it is removed before
                        // stopping.
                        UiLogic.RemovePanel( aObject );
                        break;
                    }

                    aPanel.UiLogic = UiLogic;

                    aPanel.Init();

                    // The item data id doubles as the property type. For example, a current value
                    // of 250 with nNumber 30 gives a previous value of 220.
                    nNowValue = ( int )mFightMechansim[( CPropertyFightMechanism.TPropertyType )mArrProperty[i].nItemDataID];

                    nPropertyValue = nNowValue - mArrProperty[i].nNumber;

                    aPanel.Setup( aData, nPropertyValue, nNowValue, i );

                    m_arrPropertyPanel.Add( aPanel );
                }
            }

            //重新排序
            m_uiPropertyTable.Reposition();

            //设置背景图
            if ( m_uiBg != null && m_arrPropertyPanel.Count > 0 )
            {
                // Height is the first row's height times the row count, plus 20. For example, 4
                // rows 36 high give 164. This assumes all rows are equally tall.
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds( m_arrPropertyPanel[0].transform );

                m_uiBg.height = ( int )( aBounds.size.y * m_arrPropertyPanel.Count ) + 20;
            }
        }


        void SetAnim()
        {
            if ( m_arrPropertyPanel == null ) return;
            //开始属性的变动值动画
            //一个延迟播放
            if ( m_arrPropertyPanel != null && m_arrPropertyPanel.Count > 0 )
            {
                nIndex = 0;
                TimeCallBack.StopAllSelf( propertyTimer );
                // A looping 0.2 second timer, plus an immediate call so that row 0 animates
                // without waiting a tick.
                TimeCallBack.BeginForNormalCallBack( propertyTimer, 0.2f, SetPropertyAnim, TimeCallBack.E_Style.Loop );
                SetPropertyAnim( null );
            }
        }

        /// <summary>
        /// 设置属性的动画
        /// </summary>
        void SetPropertyAnim( object iTarget )
        {
            if ( m_arrPropertyPanel == null ) return;
            if ( m_arrPropertyPanel != null && m_arrPropertyPanel.Count > nIndex && m_arrPropertyPanel[nIndex] != null )
            {
                m_arrPropertyPanel[nIndex].SetCurPropertyAnim();
            }

            // With 3 rows, ticks at 0, 0.2 and 0.4 seconds animate rows 0, 1 and 2. The last row
            // then switches straight to the arrow phase.
            if ( nIndex < m_arrPropertyPanel.Count - 1 )
            {
                nIndex++;
            }
            else
            {
                TimeCallBack.StopAllSelf( propertyTimer );
                // The arrow phase steps faster, every 0.1 seconds, again with an immediate first
                // call.
                TimeCallBack.BeginForNormalCallBack( propertyTimer, 0.1f, SetArrowAnim, TimeCallBack.E_Style.Loop );
                nIndex = 0;
                SetArrowAnim( null );
            }
        }

        /// <summary>
        /// 设置属性的变动箭头动画
        /// </summary>
        /// <param name="iTarget"></param>
        void SetArrowAnim( object iTarget )
        {
            if ( m_arrPropertyPanel == null ) return;

            if ( m_arrPropertyPanel != null && m_arrPropertyPanel.Count > nIndex && m_arrPropertyPanel[nIndex] != null )
            {
                m_arrPropertyPanel[nIndex].SetArrowAnim();
                m_arrPropertyPanel[nIndex].SetChangePropertyAnim();
            }

            if ( nIndex < m_arrPropertyPanel.Count - 1 )
            {
                nIndex++;
            }
            else
            {

                TimeCallBack.StopAllSelf( propertyTimer );
                // The final phase returns to 0.2 second steps and starts on row 0 at once.
                TimeCallBack.BeginForNormalCallBack( propertyTimer, 0.2f, SetNewPropertyAnim, TimeCallBack.E_Style.Loop );


                nIndex = 0;
                SetNewPropertyAnim( null );
            }

        }
        /// <summary>
        /// 添加新的属性的动画
        /// </summary>
        /// <param name="iTarget"></param>
        void SetNewPropertyAnim( object iTarget )
        {
            if ( m_arrPropertyPanel == null ) return;

            if ( m_arrPropertyPanel != null && m_arrPropertyPanel.Count > nIndex && m_arrPropertyPanel[nIndex] != null )
            {
                m_arrPropertyPanel[nIndex].SetOldPropertyAnim();
            }

            if ( nIndex < m_arrPropertyPanel.Count - 1 )
            {
                nIndex++;
            }
            else
            {
                // The last phase ends the sequence and nothing further is scheduled.
                TimeCallBack.StopAllSelf( propertyTimer );
                nIndex = 0;
            }

        }
        #endregion
    }
}
