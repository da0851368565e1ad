/*
 * Shows the 3D model of the selected BingYong entry and drives the window's tween animations. Init
 * subscribes to the details logic's selection and stage events, and Release removes both
 * subscriptions, so Release relies on Init having set m_iLogic. ShowFinished reads the current
 * index and loads that entry's model. When loading completes, OnModelFinsh asks the main logic to
 * open the details UI with the model and the index. Later selections reload the model only when
 * the index changes. Stage changes play the tweens forward on EN_Loop and snap position tweens
 * back on EN_Idle.
 */
using UnityEngine;
using System.Collections.Generic;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;

/************************************************
*功能说明 : 兵佣的主面板设定
************************************************/

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
   public class UiBingYongMainDesigner : NGUIDesignerBase
   {
        [SerializeField]
        [Tooltip("模型挂点")]
        private GameObject m_ui3dModelAttach = null;

        [SerializeField]
        [Tooltip("Tween动画")]
        private UITweener[] m_arrTweenerList = null;

        //当前兵佣的逻辑
        private UiBingYongMainLogic m_iLogic = null;

        //当前兵佣的模型
        private CSpriteModel m_aSpriteModel = null;

        /// <summary>
        /// -1 means no entry has been shown yet. ChangeBingYongIndex compares against this value to
        /// skip reloading the same entry.
        /// </summary>
        private int m_nCurIndex = -1;

       #region 初始化信息
        public override void Init()
        {
            base.Init();
            //获取兵佣的逻辑
            this.m_iLogic = (UiBingYongMainLogic)this.UiLogic;

            //初始化委托事件
            //1、选中兵佣的委托
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.EventSelectedBingYongItem += this.ChangeBingYongIndex;

            //UI状态切换
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.EventChangeUiStage += this.OnChangeUiStage;
        }

        public override void Release()
        {
            base.Release();
            this.m_nCurIndex = -1;
            // Position tweens go back to their start values before the window is used again.
            TweenReset();
            //选中兵佣的委托
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.EventSelectedBingYongItem -= this.ChangeBingYongIndex;

            //UI状态切换
            m_iLogic.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.EventChangeUiStage -= this.OnChangeUiStage;
            // Cleared only after both unsubscriptions, which still read it.
            m_iLogic = null;
            //清理兵佣模型
            ReleaseSpriteModel();
        }

        public override void ShowFinished()
        {
            // Takes the index from the details logic, so the model matches the item that logic has
            // selected.
            m_nCurIndex = m_iLogic.MoudlePlay.LogicBingYong.UiBingYongDetailsLogic.CurrSelectItemIdx;
            ShowBingYongMode();
            base.ShowFinished();
        }

        #endregion

        #region 显示当前兵佣的UI上的ModeL
        private void ShowBingYongMode()
        {
            if (m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos.Count == 0 || m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos == null)
            {
                return;
            }

            // Expects m_nCurIndex to be a valid position in LtBingYongInfos.
            BingYongMainInfo info = m_iLogic.MoudlePlay.LogicBingYong.LtBingYongInfos[m_nCurIndex];
            // Entries without base data keep the current model. Otherwise the old model is
            // destroyed before a new one is created, so at most one model is held at a time.
            if (null != info && info.CurBingYongBaseData !=null)
            {
                BingYongBaseData baseData = info.CurBingYongBaseData;
                //释放兵佣模型
                ReleaseSpriteModel();
                if (m_ui3dModelAttach != null)
                {
                    //设置兵佣的位置
                    List<float> list = baseData.ModelSizeList;
                    // ModelSizeList holds a uniform scale followed by the X, Y and Z position. For
                    // example, [1.5, 0, -0.2, 0] scales the attach point by 1.5 and moves it to
                    // (0, -0.2, 0). With fewer than four values the attach point keeps its last
                    // transform.
                    if(list !=null && list.Count >=4)
                    {
                        float fModelSize = list[0];
                        float fPosX = list[1];
                        float fPosY = list[2];
                        float fPosZ = list[3];
                        //设置Scale
                        m_ui3dModelAttach.transform.localScale = new Vector3(fModelSize, fModelSize, fModelSize);
                        //设置位置
                        m_ui3dModelAttach.transform.localPosition = new Vector3(fPosX, fPosY, fPosZ);
                    }
                    SourceData sData = null;
                    // A model id of 0, or one missing from the SourceData table, shows no model,
                    // so OnModelFinsh never fires for that entry.
                    if (baseData.model !=0 && AData<SourceData>.Dict.TryGetValue( baseData.model, out sData))
                    {
                        //加载兵佣模型
                        this.m_aSpriteModel = new CSpriteModel(null);
                        m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.OnceForAll;
                        //载入完毕的回调
                        m_aSpriteModel.EventOnModelFinish += this.OnModelFinsh;
                        m_aSpriteModel.Create("BingYong", sData.SourcePath, true, 0);
                        // Attaches the model under the attach point, whose scale and position were
                        // set above.
                        BomberUiManager.Instance.Attach3DSpriteModel(this.UiLogic, m_aSpriteModel, m_ui3dModelAttach.transform, true);
                    }
                }
            }
        }

        private void OnModelFinsh()
        {
            // m_iLogic is null after Release, so a load that finishes later opens nothing.
            if(m_iLogic != null)
            {
                m_iLogic.OpenDetailsUI(m_aSpriteModel,m_nCurIndex);
            }
        }

        public void ReleaseSpriteModel()
        {
            if (this.m_aSpriteModel != null)
            {
                // Destroys the model and drops the reference, so a second call does nothing.
                this.m_aSpriteModel.Destroy();
                this.m_aSpriteModel = null;
            }
        }
        #endregion

        #region 界面状态转换,选中换换兵佣的时候的跟换模型
        private void ChangeBingYongIndex(int nIndex,bool bDrag)
        {
            // Reloads only when the index really changes, and selecting the same index again keeps
            // the loaded model.
            if(m_nCurIndex !=nIndex)
            {
                m_nCurIndex = nIndex;
                ShowBingYongMode();
            }
            m_nCurIndex = nIndex;
        }

        public void OnChangeUiStage(E_BingYongUIStage eUiStage)
        {
            if (null == m_iLogic)
            {
                return;
            }

            // Stages other than EN_Loop and EN_Idle leave the tweens as they are.
            if (eUiStage == E_BingYongUIStage.EN_Loop)
            {
                PlayForward();
            }
            else if (eUiStage == E_BingYongUIStage.EN_Idle)
            {
                TweenReset();
            }
        }
        #endregion

        #region Tween的动画操作
        public void PlayForward()
        {
            if (this.m_arrTweenerList == null || this.m_arrTweenerList.Length <= 0)
            {
                return;
            }
            foreach (UITweener tweener in this.m_arrTweenerList)
            {
                if (tweener)
                {
                     tweener.PlayForward();
                }
            }
        }

        public void PlayReward()
        {
            if (this.m_arrTweenerList == null || this.m_arrTweenerList.Length <= 0)
            {
                return;
            }
            foreach (UITweener tweener in this.m_arrTweenerList)
            {
                if (tweener)
                {
                    tweener.PlayReverse();
                }
            }
        }

        public void TweenReset()
        {
            if (this.m_arrTweenerList == null || this.m_arrTweenerList.Length <= 0)
            {
                return;
            }

            foreach (UITweener tweener in this.m_arrTweenerList)
            {
                // Only TweenPosition entries are reset, by snapping value back to from. Other
                // tween types and any play state are left alone, and a null entry casts to null
                // and is skipped.
                TweenPosition pos = tweener as TweenPosition;
                if (pos)
                {
                    pos.value = pos.from;
                }
            }
        }
        #endregion

    }
}
