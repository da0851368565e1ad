/*
 * One clickable star tray slot. SetUp shows the selection frame, lit icon and idle effect from a
 * CStarTrayInfo and keeps that info, and a click passes it to EventClickStarTray.
 * PlayLightUpEffect restarts the paid light-up effect. PlayBackEssenceEffect starts a flight of
 * the backEssenceEffect transform, which Update moves at constant speed until it arrives.
 * ReSetFlyEffectState then hides the transform and restores the flight time.
 */
using LiteExtra;
using UnityEngine;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiSkillArmStarTrayPanel : NGUIPanelBase
    {
        /// <summary>
        /// 星盘点击代理
        /// </summary>
        /// <param name="info"></param>
        public delegate void DelegateClickStarTray(CStarTrayInfo info);

        /// <summary>
        /// 星盘点击回调委托
        /// </summary>
        public DelegateClickStarTray EventClickStarTray;

        [Header("点亮之后的图标")]
        [SerializeField]
        public UISprite m_lightUpObj = null;

        [Header("选中之后的亮框")]
        [SerializeField]
        public UISprite m_selcetObj = null;

        [Header("当前点亮次数")]
        [SerializeField]
        public UILabel m_lightUpNum = null;

        [Header("特效挂点")]
        [SerializeField]
        public Transform effect = null;

        //--------付费点亮特效挂点--------
        [Header("付费点亮特效挂点")]
        [SerializeField]
        public Transform costEffect = null;

        //--------退换精华特效挂点--------
        [Header("退换精华特效挂点")]
        [SerializeField]
        public Transform backEssenceEffect = null;

        //退换精华飞行时间
        public float m_flyTime = 0.8f;
        //星盘ID
        int m_nPosId = -1;
        //星盘的飞行速度
        float moveSpeed = 0.0f;
        //星盘运行距离
        float distance = 0.0f;
        //星盘飞行开始标记
        bool bMove = false;
        //星盘开始点
        Vector3 startPoint = Vector3.zero;
        //星盘运行目标点
        Vector3 endPoint = Vector3.zero;

        CStarTrayInfo m_aInfo = null;

        public int PosId
        {
            get
            {
                return m_nPosId;
            }
        }

        public CStarTrayInfo StarTrayInfo
        {
            get
            {
                return m_aInfo;
            }
        }

        /// <summary>
        /// Every enable hides all three effect roots, so a reopened panel shows no leftover effect
        /// until SetUp or a play method turns one on.
        /// </summary>
        void OnEnable()
        {
            if(effect != null)
            {
                effect.gameObject.SetActive(false);
            }
            if(costEffect != null)
            {
                costEffect.gameObject.SetActive(false);
            }
            if(backEssenceEffect != null)
            {
                backEssenceEffect.gameObject.SetActive(false);
            }
        }


        public override void Init()
        {
            Reset();
            ToolsForUI.AddClickEvent(gameObject, OnClickStarTray);
            base.Init();
        }

        public void SetUp( CStarTrayInfo info )
        {
            if (info == null)
            {
                return;
            }

            m_nPosId = info.starTrayId;
            m_aInfo = info;
            // A starTrayState of 1 marks the selected slot; the lit icon and idle effect show once
            // starTrayNum is above zero.
            CommonDesigner.SetObjectVisable(m_selcetObj, info.starTrayState == 1);
            CommonDesigner.SetObjectVisable(m_lightUpObj, info.starTrayNum > 0);
            CommonDesigner.SetObjectVisable(effect, info.starTrayNum > 0);

            if(m_lightUpNum != null)
            {
                m_lightUpNum.text = info.starTrayNum.ToString();
                // The count text is kept current, but the label stays hidden.
                CommonDesigner.SetObjectVisable(m_lightUpNum, false);
            }
        }

        /// <summary>
        /// 付费点亮播发点亮特效
        /// </summary>
        public void PlayLightUpEffect()
        {
            if (costEffect != null)
            {
                // Deactivating and then reactivating fires OnDisable and OnEnable on the effect's
                // components, so a call while the effect is showing starts it again.
                costEffect.gameObject.SetActive(false);
                costEffect.gameObject.SetActive(true);
            }
        }


        public override void Release()
        {
            m_nPosId = -1;
            moveSpeed = 0.0f;
            distance = 0.0f;
            m_aInfo = null;
            // Clearing the handler stops a released panel from forwarding clicks to an old
            // listener.
            EventClickStarTray = null;
            base.Release();
        }

        void OnClickStarTray(GameObject go)
        {
            if (EventClickStarTray != null)
            {
                EventClickStarTray(m_aInfo);
            }
        }

        public void Reset()
        {
            CommonDesigner.SetObjectVisable(m_lightUpObj, false);
            CommonDesigner.SetObjectVisable(m_selcetObj, false);
        }


        public void ReSetFlyEffectState()
        {
            bMove = false;
            m_flyTime = 0.8f;
            backEssenceEffect.gameObject.SetActive(false);
        }

        /// <summary>
        /// 精华退回效果特效
        /// </summary>
        public void PlayBackEssenceEffect(Vector3 startPos, Vector3 endPos)
        {
            // Vector3 == is approximate in Unity, so near-identical points play nothing.
            if (startPos == endPos) return;
            startPoint = startPos;
            backEssenceEffect.position = startPoint;

            endPoint = endPos;
            distance = Vector3.Distance(backEssenceEffect.position, endPoint);

            // The speed is chosen so the flight lasts m_flyTime: 2 units over 0.8 s gives 2.5
            // units per second. A zero m_flyTime gives infinite speed, so the transform jumps to
            // the end in one frame.
            moveSpeed = distance / m_flyTime;

            bMove = true;

            backEssenceEffect.gameObject.SetActive(true);
        }

        void Update()
        {
            if (bMove)
            {
                // MoveTowards never overshoots, so the 0.01 check passes on the frame of arrival
                // at the latest.
                backEssenceEffect.position = Vector3.MoveTowards(backEssenceEffect.position, endPoint, Time.deltaTime * moveSpeed);
                if (Vector3.Distance(backEssenceEffect.position, endPoint) < 0.01f)
                {
                    ReSetFlyEffectState();
                }
            }
        }
    }
}
