/*
 * Shows a notice button with an optional countdown on the main screen. Init reads a NoticeClass
 * and chooses the icon from its NoticType; for the union-war types, the current season's logo
 * replaces that icon. Union-war and Fundation notices also get an effect that is loaded from the
 * pool. The notice count is reused as an end tick: each frame, Update subtracts CTools.TickCount
 * and shows the remainder until it runs out. Clicks land on the m_sprButton child and run the
 * notice callback plus any removal. Release detaches that handler, returns the effect and re-arms
 * loading so the panel can be reused.
 */
using System;
using RENLABEX.Data;
using RENLABEX.Engine;
using RENLABEX.Game;
using LiteCommon.Package;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiMainNoticePanelTwo : NGUIPanelBase
    {
        #region Unit3D层代码(Can not modify it)

        #region 数据域

        [UnityEngine.SerializeField, UnityEngine.Header("图标")]
        private UISprite m_sprButtonIcon;

        [UnityEngine.SerializeField, UnityEngine.Header("倒计时")] private UILabel m_lTableTime;
        [UnityEngine.SerializeField, UnityEngine.Header("倒计时隐藏挂点")] private GameObject m_lTableTimeHide;
        [UnityEngine.SerializeField, UnityEngine.Header("点击挂点")] private GameObject m_sprButton;
        [UnityEngine.SerializeField, UnityEngine.Header("特效挂点")] private GameObject m_uiEffect;
        [UnityEngine.SerializeField, UnityEngine.Header("Tween挂点")] private UITweener m_uiTween;

        private NoticType m_eNoticType;
        private UiMainNoticeLogic m_iUiLogic;
        /// <summary>
        /// Holds the countdown end as a tick value compared with CTools.TickCount. A value of 0
        /// means there is no countdown and makes Update return early.
        /// </summary>
        private int m_nCurNoticeCount;
        private NoticeClass m_aNoticeClass;
        private GameObject m_effect;
        /// <summary>
        /// Cleared just before the effect load starts and set again only when Release frees an
        /// attached effect, so each panel life loads at most one effect.
        /// </summary>
        private bool EffectKey = true;


        public NoticType PanelNoticeType
        {
            get { return m_eNoticType; }
        }

        #endregion

        #region 方法域

        //--------------------------------------------------------------------
        public void Init(UiMainNoticeLogic _iLogic, NoticeClass temp)
        {
            base.Init();

            m_iUiLogic = _iLogic;
            UiLogic = m_iUiLogic;
            m_eNoticType = temp.m_NoticType;
            // A count of exactly 1 becomes 0, which switches the countdown off. Any other value,
            // including 0 or a negative number, is kept as the end tick.
            if (temp.m_nCount == 1)
            {
                m_nCurNoticeCount = 0;
            }
            else
            {
                m_nCurNoticeCount = temp.m_nCount;
            }

            m_aNoticeClass = temp;

            if (m_sprButton != null)
            {
                // The handler goes on m_sprButton, and Release removes it from there.
                UIEventListener.Get(m_sprButton).onClick = OnCilckNotice;
            }

            // The countdown holder starts hidden, and Update shows it only while time remains.
            if (m_lTableTimeHide != null)
            {
                m_lTableTimeHide.SetActive(false);
            }

            if (null != m_sprButtonIcon)
            {
                // The icon ids here differ from those of the single-count notice panel and cover a
                // different set of types, and EnergyBuy and ReCharge share one id. Unlisted types,
                // such as Message or Email, keep the sprite's current icon.
                switch (m_eNoticType)
                {
                    case NoticType.LevelGift:
                    case NoticType.LevelGift1:
                    case NoticType.LevelGift2:
                    case NoticType.LevelGift3:
                        SetIcon(m_sprButtonIcon, 91203334);
                        break; //冲级礼包
                    case NoticType.Purchase:
                        SetIcon(m_sprButtonIcon, 91203335);
                        break; //实名登记
                    case NoticType.Torture:
                        SetIcon(m_sprButtonIcon, 91203332);
                        break; //魔屋不可再次领取
                    case NoticType.RedDot:
                        SetIcon(m_sprButtonIcon, 91203331);
                        break; //红点消失
                    case NoticType.Energy:
                        SetIcon(m_sprButtonIcon, 91203330);
                        break; //摇骰次数用完
                    case NoticType.EnergyBuy:
                        SetIcon(m_sprButtonIcon, 91203328);
                        break; //摇骰次数用完，不够使用积分购买
                    case NoticType.ReCharge:
                        SetIcon(m_sprButtonIcon, 91203328);
                        break; //充值到账
                    case NoticType.ReChargeIdle:
                        SetIcon(m_sprButtonIcon, 91203333);
                        break; //充值暂挂
                    case NoticType.PackageMax:
                        SetIcon(m_sprButtonIcon, 91203329);
                        break; //背包积满
                    case NoticType.CallHelp:
                        SetIcon(m_sprButtonIcon, 91203336);
                        break; //征集、求救
                    case NoticType.ChessRunAround:
                        SetIcon(m_sprButtonIcon, 91203331);
                        break; //棋力绕障
                    case NoticType.BrithGift:
                        SetIcon(m_sprButtonIcon, 91203537);
                        break;   //冲级礼包
                    case NoticType.UnionWarNotice:
                        SetIcon(m_sprButtonIcon, 91203737);
                        break;   //公会战
                    case NoticType.Union_OccupationWar:
                        SetIcon(m_sprButtonIcon, 91203736);
                        break;   //占卜战
                    case NoticType.RollBroadcast:
                        SetIcon(m_sprButtonIcon, 91204205);
                        break;   //跑马灯
                    case NoticType.QuickEnter:
                        SetIcon(m_sprButtonIcon, 91204222);
                        break;   //快速上车
                    case NoticType.Fundation:
                        SetIcon(m_sprButtonIcon, 91204652);
                        break;   //基础目标
                    case NoticType.ChatPop:
                        SetIcon(m_sprButtonIcon, 91206642);
                        break;
                    case NoticType.FateBanish:
                        SetIcon(m_sprButtonIcon, 91206900);
                        break;
                }
            }
            // For the two union-war types, the fixed icon just set is replaced by the current
            // season's logo when the season table has an entry for it. A missing play module,
            // missing union-war logic or unknown season id leaves the fixed icon in place.
            if (m_eNoticType == NoticType.Union_OccupationWar || m_eNoticType == NoticType.UnionWarNotice)
            {
                if (CGameMaster.Instance.MoudlePlay != null && CGameMaster.Instance.MoudlePlay.LogicUnionWar != null)
                {
                    // Both ids start at -1 and are filled by reference before the season lookup.
                    int seasonId = -1;
                    int activityID = -1;
                    CGameMaster.Instance.MoudlePlay.LogicUnionWar.GetCurUnionWarSesaonID(ref seasonId, ref activityID);
                    if (AData<UnionWarSeasonConfigData>.Dict.ContainsKey(seasonId))
                    {
                        SetIcon(m_sprButtonIcon, AData<UnionWarSeasonConfigData>.Dict[seasonId].mainlogo_pic);
                    }
                }
            }

            // Only union-war and Fundation notices get the effect, which is loaded from the
            // SourceData entry keyed 91101002.
            if(m_eNoticType == NoticType.Union_OccupationWar || m_eNoticType == NoticType.UnionWarNotice || m_eNoticType == NoticType.Fundation)
            {
                if (EffectKey && m_effect == null && m_uiEffect != null && AData<SourceData>.Dict.ContainsKey(91101002))
                {
                    ResourceManager.DelegateResourceLoaded aLoadedResources = (string strResourcePath, UnityEngine.Object objResource) =>
                    {
                        if (objResource != null)
                        {
                            // This GetPooled overload already receives the anchor as parent, with
                            // zero position and identity rotation. The lines below set parent,
                            // scale and position again, so the final placement does not depend on
                            // what the pool applied.
                            var newItemTransform = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.OnOpenDestory,
                                Vector3.zero, Quaternion.identity, m_uiEffect.transform);
                            if (newItemTransform != null)
                            {
                                m_effect = newItemTransform.gameObject;
                                m_effect.transform.parent = m_uiEffect.transform;
                                m_effect.transform.localScale = Vector3.one;
                                m_effect.transform.localPosition = Vector3.zero;
                                // Switching it off and then on restarts the effect even if the
                                // pooled object came back active.
                                m_effect.SetActive(false);
                                m_effect.SetActive(true);
                            }
                        }
                    };
                    // Cleared before the load call, so another Init while the load is pending does
                    // not request the resource again.
                    EffectKey = false;
                    ResourceManager.Instance.LoadResource(AData<SourceData>.Dict[91101002].SourcePath,
                        ResourceManager.E_ResourcePersistType.Normal, aLoadedResources);
                }
            }
        }

        //--------------------------------------------------------------------
        public override void Release()
        {
            // Zeroing the count also stops Update's countdown while the panel waits to be reused.
            m_nCurNoticeCount = 0;
            // This removes the handler from m_sprButton, where Init put it.
            if (m_sprButton != null)
            {
                UIEventListener.Get(m_sprButton).onClick -= OnCilckNotice;
            }
            if (m_effect != null)
            {
                // This whole block, including re-arming EffectKey, runs only when an effect was
                // attached.
                ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.OnOpenDestory, m_effect.transform);
                if (AData<SourceData>.Dict.ContainsKey(91101002))
                {
                    ResourceManager.Instance.ReleaseResource(AData<SourceData>.Dict[91101002].SourcePath);
                }
                if (m_effect != null)
                {
                    m_effect.SetActive(false);
                    m_effect.transform.parent = null;
                    m_effect = null;
                }
                EffectKey = true;
            }
            base.Release();
        }

        //--------------------------------------------------------------------
        private void Update()
        {
            // Zero means there is no countdown, so nothing happens until Init supplies an end
            // tick.
            if (m_nCurNoticeCount == 0)
            {
                return;
            }
            // For example, an end tick of 5000 with TickCount returning 4700 leaves 300, which is
            // formatted for the label. At a tick of 5000 or later the value is zero or negative
            // and the else branch runs.
            int nLeftTime = m_nCurNoticeCount - CTools.TickCount();
            if (nLeftTime > 0 && null != m_lTableTime)
            {
                // The holder is activated only on the frame it is first needed, which avoids a
                // SetActive call every frame.
                if (m_lTableTimeHide != null && !m_lTableTimeHide.activeSelf)
                {
                    m_lTableTimeHide.SetActive(true);
                }
                m_lTableTime.text = CTools.Get00_00TimeFormat(nLeftTime);
            }
            else
            {
                // The countdown ends only once the holder is visible. It is then hidden and the
                // count is cleared, so later frames return early.
                if (m_lTableTimeHide != null && m_lTableTimeHide.activeSelf)
                {
                    m_lTableTimeHide.gameObject.SetActive(false);
                    m_nCurNoticeCount = 0;
                }
            }
        }

        private void OnCilckNotice(GameObject go)
        {
            // There is no external click event here, so only the notice callback and then the
            // IsClose removal run.
            if (m_iUiLogic != null && m_aNoticeClass != null)
            {
                if (m_aNoticeClass.m_CallBack != null)
                    m_aNoticeClass.m_CallBack();

                if (m_aNoticeClass.IsClose)
                    m_iUiLogic.RemoveNotice(m_aNoticeClass.m_NoticType);
            }
        }


        #endregion

        #endregion
    }
}
