/*
 * Shows one floating text label over a scene sprite, moves and scales it along curve data, and can
 * attach a pooled effect while it plays. SetData formats the text and starts the effect load. It
 * then measures how far the chosen body attachment sits from the head attachment in this panel's
 * UI space, picks curve data and calls PlayAniNow. PlayAniNow runs two timers of the same length:
 * one feeds CaculateIt each tick, the other ends in ShowFinish and Release. Release stops the
 * timers, returns the effect to its pool, clears the text and raises EventFlyTextRelease, so a
 * pool can reuse the panel. OnLoaded runs later and attaches the effect only if its path still
 * matches the one SetData last requested.
 */
using UnityEngine;
using System;
using RENLABEX.Game;
using RENLABEX.Engine;
using LiteCommon;
using LiteCommon.Package;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    public class UiRoamHeadInfoFlyTextPanel : NGUIPanelBase
    {
        /// <summary>
        /// These timing, distance and scale values are static, so a change to any of them applies
        /// to every instance of this panel at once.
        /// </summary>
        public static float m_fFloatTime = 0.4f;
        public static float m_fScaleTime = 0.1f;
        public static float m_fFloatDistance = 120;
        public static float m_fHideTime = 3;

        public static float m_fStartDistance = 90;

        public static float m_fNormalFloatWaitTime = 0.8f;

        public static float m_fNormalScaleStart = 0.5f;
        public static float m_fNormalTime1 = 0.07f;

        public static float m_fNormalScaleMiddle = 1.7f;
        public static float m_fNormalTime2 = 0.07f;

        public static float m_fNormalScaleFinal = 1.3f;

        public static float m_fCritScaleStart = 0.6f;

        public static float m_fCritTime1 = 0.07f;

        public static float m_fCritScaleMiddle = 1.8f;

        public static float m_fCritTime2 = 0.07f;

        public static float m_fCritScaleFinal = 1.5f;

        public static float m_fCritLifeTime = 1;

        public static float m_fCritStartDistance = 100;

        public static float m_fCritHeight = 30;

        /// <summary>
        /// SetData casts the data's alignment integer straight to this enum, so 0 is left, 1 is
        /// middle and 2 is right; an out-of-range integer still casts without any error.
        /// </summary>
        public enum ALIGNMENTTYPE
        {
            ALIGNMENT_LEFT = 0,   //左对齐，笑脸伴有不同的偏移值相对于核心点为右下角 
            ALIGNMENT_MIDDLE,	  //中对齐，笑脸在下方并偏移   
            ALIGNMENT_RIGHT		  //右对齐，笑脸伴有不同的偏移值相对于核心点为左下角
        }

        /// <summary>
        /// Receives the panel that has just finished releasing, so a listener can return it to a
        /// pool or drop its reference.
        /// </summary>
        public delegate void DelegateFlyTextRelease(UiRoamHeadInfoFlyTextPanel aText);

        /// <summary>
        /// Called when this fly text is released.
        /// </summary>
        public DelegateFlyTextRelease EventFlyTextRelease;

        /// <summary>
        /// The line label
        /// </summary>
        [SerializeField]
        public UILabel m_cFlyTextLabel;

        /// <summary>
        /// 特效挂点
        /// </summary>
        [Tooltip("特效挂点")]
        [SerializeField]
        private Transform m_trsEffectRoot = null;


        /// <summary>
        /// Set by SetData; the damage angle and style helpers read its sprite type to choose left
        /// or right ranges and colors.
        /// </summary>
        private CSprite m_aTargetSprite;

        private E_FlyWordType m_eType;

        /// <summary>
        /// UI-local offset from the head attachment to the chest or foot attachment. CaculateIt
        /// adds it to every animated position, so the whole curve shifts to that body part.
        /// </summary>
        private Vector3 m_v3Offset;
        /// <summary>
        /// The pooled effect instance taken in OnLoaded; ReleaseLastEffect hands it back to the
        /// pool and clears it.
        /// </summary>
        private Transform m_trsEffect;
        /// <summary>
        /// Chosen at random per SetData; it supplies the duration and the position and scale curves
        /// that CaculateIt samples.
        /// </summary>
        private HeadInfoFlyTextCurveData m_aCurveData;

        /// <summary>
        /// Damage, buff, recovery and exp styles pick either the normal or the small size.
        /// </summary>
        private int m_nFontNormalSize = 30;
        private int m_nFontSmallSize = 28;

        /// <summary>
        /// Captured in Init from the label's bitmap font; SetFlyTextFont falls back to it when a
        /// font asset fails to load.
        /// </summary>
        private UIFont m_aDefaultUIFont;

        /// <summary>
        /// 区分飞字的index
        /// </summary>
        private int m_nIndex = -1;

        /// <summary>
        /// 对齐模式
        /// </summary>
        private ALIGNMENTTYPE m_alignmentType = ALIGNMENTTYPE.ALIGNMENT_LEFT;

        /// <summary>
        /// 字体颜色；因美术规定数值飘字不能用带描边的资源，提出来单独配置
        /// </summary>
        private E_FlyWordFontColor m_aWordFontColor;

        /// <summary>
        /// The This m_str effect path
        /// </summary>
        string m_strEffectPath = string.Empty;

        /// <summary>
        /// The effect the last SetData loads; OnLoaded drops a load of any other.
        /// </summary>
        string m_strLoadingEffect;

        /// <summary>
        /// Read by GetAngleAreaForDamage to choose an angle range by damage type.
        /// </summary>
        private CLogicFight.CDamageInfo m_aDamageInfo;

        #region 相对于玩家头像的坐标

        /// <summary>
        /// 玩家头像的坐标
        /// </summary>
        public Vector3 position
        {
            get
            {
                return transform.position;
            }
            set
            {
                transform.position = value;
            }
        }

        /// <summary>
        /// 玩家头像的相对坐标
        /// </summary>
        public Vector3 localposition
        {
            get
            {
                return transform.localPosition;
            }
            set
            {
                transform.localPosition = value;
            }
        }
        #endregion

        /// <summary>
        /// Toggles only the label and does not call the base, so the panel's own active state is
        /// left as it was.
        /// </summary>
        public override void SetActive(bool active)
        {
            if (m_cFlyTextLabel != null)
            {
                ToolsForUI.FastSetActive(m_cFlyTextLabel, active);
            }
        }

        #region 公开属性

        public HeadInfoFlyTextCurveData CurveData
        {
            get
            {
                return m_aCurveData;
            }
            set
            {
                m_aCurveData = value;
            }
        }

        /// <summary>
        /// 方位类型
        /// </summary>
        public ALIGNMENTTYPE AlignmentType
        {
            get { return m_alignmentType; }
        }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public E_FlyWordFontColor WordFontColor
        {
            get { return m_aWordFontColor; }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Init this instance.
        /// </summary>
        public override void Init()
        {
            // The default font is only captured when a label is wired, so SetFlyTextFont's
            // fallback needs Init to have run with a label present.
            if (m_cFlyTextLabel != null)
            {
                m_aDefaultUIFont = m_cFlyTextLabel.bitmapFont;
            }
            base.Init();
        }

        /// <summary>
        /// Release this instance.
        /// </summary>
        public override void Release()
        {
            // Resets the index marker to its unassigned value before the panel goes back for
            // reuse.
            m_nIndex = -1;

            // Stops the pending factor and completion timers first, so CaculateIt or ShowFinish
            // cannot run again on a panel that has been released.
            TimeCallBack.StopAllSelf(this);
            ReleaseLastEffect();

            m_cFlyTextLabel.text = string.Empty;
            base.Release();

            // Raised after base.Release, so the listener only ever receives a panel whose timers,
            // effect and text are already cleared.
            if (null != EventFlyTextRelease)
            {
                EventFlyTextRelease(this);
            }
        }

        /// <summary>
        /// Clears the expected load path first, so a load still in flight finds no match in
        /// OnLoaded and is dropped. It then unloads the stored path and returns any spawned
        /// instance to the effect pool.
        /// </summary>
        private void ReleaseLastEffect()
        {
            m_strLoadingEffect = null;
            // The path is unloaded only once, because it is nulled straight after the unload call.
            if (!string.IsNullOrEmpty(m_strEffectPath))
            {
                ResourceManager.Instance.UnLoadResource(m_strEffectPath);
                m_strEffectPath = null;
            }

            if (m_trsEffect != null)
            {
                // The instance goes back to the pool rather than being destroyed, so the next
                // GetPooled call can reuse it.
                ResourceManager.Instance.ReleasePooled(
                    ResourceManager.E_ResourceTag.Effect,
                    m_trsEffect);
                m_trsEffect = null;
            }
        }

        #endregion






        /// <summary>
        /// Shows the specified p.
        /// </summary>
        /// <param name="aTarget">A target.</param>
        /// <param name="aData">A data.</param>
        /// <param name="objs">Objs.</param>
        public void SetData(CSprite aTarget, FlyWordData aData, params object[] objs)
        {
            // If either argument is null the method returns before any state changes, so the
            // previous text, effect and animation stay in place.
            if (!ToolsForUI.IsNotNull(aTarget, "aTarget null") || !ToolsForUI.IsNotNull(aData, "aData null"))
            {
                return;
            }
            // A reused panel would otherwise keep the previous call's effect, or accept that
            // call's pending load.
            ReleaseLastEffect();

            // 表示方位类型
            m_alignmentType = (ALIGNMENTTYPE)aData.alignment;

            // 表示字体颜色
            m_aWordFontColor = (E_FlyWordFontColor)aData.fontColor;

            #region

            // The other data fields are copied to locals first; only the type is stored on the
            // panel, in m_eType.
            E_FlyWordType aType = (E_FlyWordType)aData.type;

            string strContent = aData.content;

            string strColor = aData.color;

            string strEffect = aData.effect;

            int nPosType = aData.pos_type;

            #endregion
            // 记录场景目标
            m_aTargetSprite = aTarget;

            m_eType = aType;

            // 显示的数值文字
            string strFlyNum = string.Empty;

            // With arguments, the content is a format string: content "{0}" with objs {125} shows
            // "125". An index beyond objs makes string.Format throw. With no arguments the content
            // is shown as it is, so any braces stay literal.
            if (objs != null && objs.Length > 0)
            {
                strFlyNum = string.Format(strContent, objs);
            }
            else
            {
                strFlyNum = strContent;
            }
            // 更新飘浮文字
            if (m_cFlyTextLabel != null)
            {
                m_cFlyTextLabel.text = strFlyNum;
            }

            #region 生成特效
            // 如果附录中有定义加载飘浮字所需要的特效
            if (m_trsEffectRoot && !string.IsNullOrEmpty(strEffect))
            {
                // The effect is set up in OnLoaded; if the panel is released before the load ends,
                // OnLoaded ignores the result because the stored path no longer matches.
                m_strLoadingEffect = strEffect;
                // The load finishes later in OnLoaded; m_strLoadingEffect was set just before so
                // that callback can tell whether this request is still the current one.
                PackageLoader.Instance.LoadResource(strEffect, OnLoaded, null, true, true);
            }
            #endregion

            // 头顶挂点的UI坐标
            Transform trsHead = aTarget.ModelComponent.GetAttachment(TAttachmentType.AT_HeadInfo);
            // With no head attachment the head position stays at the world origin, so the offset
            // is measured from the origin's UI position instead.
            Vector3 v3HeadWorldPos = new Vector3();
            if (trsHead)
            {
                v3HeadWorldPos = trsHead.position;
            }
            // Converts the head position into this panel's local UI space, the same space the
            // label's local position uses.
            Vector3 v3HeadLocalPos = ToolsForUI.GetUiLocalPosByWorldPos(v3HeadWorldPos, transform);

            // 根据位置类型选取飘字挂点
            Transform trsPos = null;
            // Position type 2 uses the chest and 3 uses the foot. Any other value, or a missing
            // attachment, leaves the offset at zero, so the text starts at the head.
            switch (nPosType)
            {
                case 2:
                    trsPos = aTarget.ModelComponent.GetAttachment(TAttachmentType.AT_Chest);
                    break;
                case 3:
                    trsPos = aTarget.ModelComponent.GetAttachment(TAttachmentType.AT_Foot);
                    break;
            }
            if (trsPos)
            {
                // Example: head at UI (0,200) and chest at UI (0,120) give an offset of (0,-80),
                // so the text starts 80 units lower.
                m_v3Offset = ToolsForUI.GetUiLocalPosByWorldPos(trsPos.position, transform) - v3HeadLocalPos;
            }
            else
            {
                m_v3Offset = Vector3.zero;
            }

            // If picking curve data throws, the error is logged with the data id and m_aCurveData
            // keeps whatever value it held before. PlayAniNow then plays that older curve, or does
            // nothing if it is null.
            try
            {
                m_aCurveData = aData.GetRandFlyTextCurverData();
            }
            catch (Exception e)
            {
                BLog.E("解析Str动画文件出错，id：" + aData.iId);
            }

            // Starts the animation at once, with the text, effect request and offset already in
            // place.
            PlayAniNow();
        }




        #region 动画函数

        /// <summary>
        /// The timer calls this with a factor. The label's position is the X and Y curve values
        /// plus the curve's start offset and the body offset, and its scale comes from the two
        /// scale curves. The two-argument Vector3 constructors leave z at 0 in both.
        /// </summary>
        private void CaculateIt(object obj, float fFactor)
        {
            m_cFlyTextLabel.transform.localPosition = new Vector3(
                    m_aCurveData.m_aPosXCell.Get(fFactor),
                    m_aCurveData.m_aPosYCell.Get(fFactor))
                + m_aCurveData.m_trsStartOffset + m_v3Offset;
            
            m_cFlyTextLabel.transform.localScale = new Vector3(
                m_aCurveData.m_aScaleXCell.Get(fFactor),
                m_aCurveData.m_aScaleYCell.Get(fFactor));
        }

        /// <summary>
        /// When no curve data is set this does nothing: no timer starts, so Release is never
        /// triggered by the animation.
        /// </summary>
        public void PlayAniNow()
        {
            if (null != m_aCurveData)
            {
                // Clears any earlier animation, so replaying does not leave two factor timers
                // driving the same label.
                TimeCallBack.StopAllSelf(this);

                TimeCallBack.BeginForFactorCallBack(
                    this,
                    m_aCurveData.m_fDuringTime,
                    CaculateIt);

                // Applies the first frame right away, so the label does not show at its old
                // position or scale before the first timer tick.
                CaculateIt(null, 0);

                // The completion timer uses the same duration as the factor timer, so Release
                // follows the curve's end.
                TimeCallBack.BeginForNormalCallBack(
                    this,
                    m_aCurveData.m_fDuringTime,
                    go =>
                    {
                        ShowFinish(null);
                        return;
                    });
            }
        }

        #endregion

        /// <summary>
        /// Returns the curve data's string form through ToString.
        /// </summary>
        public string GetStrByCurveData(HeadInfoFlyTextCurveData aData)
        {
            return aData.GetStr().ToString();
        }

        #region Load Unload

        /// <summary>
        /// 资源加载完成
        /// </summary>
        /// <param name="obj"></param>
        void OnLoaded(string strPath, UnityEngine.Object obj)
        {
            // Drops the result when the asset is null, when an effect is already attached, or when
            // the path is not the one last requested, as happens after ReleaseLastEffect or a
            // newer SetData.
            if (obj == null || m_trsEffect != null || strPath != m_strLoadingEffect)
            {
                return;
            }
            // Takes an instance from the effect pool under the effect root. The lines below set
            // the parent again and reset local scale and position, so the effect sits exactly on
            // the root.
            m_trsEffect = ResourceManager.Instance.GetPooled(
                strPath,
                ResourceManager.E_ResourceTag.Effect,
                Vector3.zero,
                Quaternion.identity,
                m_trsEffectRoot);
            if (m_trsEffect != null)
            {
                m_trsEffect.transform.parent = m_trsEffectRoot;
                m_trsEffect.transform.localScale = Vector3.one;
                m_trsEffect.transform.localPosition = Vector3.zero;
            }
        }

        /// <summary>
        /// 飞字中字体的更换的回调
        /// </summary>
        /// <param name="path"></param>
        /// <param name="obj"></param>
        void SetFlyTextFont(string strPath, UnityEngine.Object obj)
        {
            // The loaded asset must be a GameObject carrying a UIFont; otherwise the label goes
            // back to the default font captured in Init.
            GameObject flyFont = obj as GameObject;
            if (flyFont != null)
            {
                UIFont font = flyFont.GetComponent<UIFont>();
                // Assigns the font whether or not GetComponent found one.
                m_cFlyTextLabel.ambigiousFont = font;
            }
            else
            {
                m_cFlyTextLabel.bitmapFont = m_aDefaultUIFont;
            }
        }

        /// <summary>
        /// Called by the completion timer that PlayAniNow starts; the sender is ignored.
        /// </summary>
        void ShowFinish(GameObject aSender)
        {
            Release();
        }

        #endregion

        #region 字的种类类型


        /// <summary>
        /// Puts a text table entry in front of the number for dodge, block and immunity: for dodge,
        /// the entry's text followed by "123". If the entry is missing, or the type is any other, p
        /// comes back unchanged.
        /// </summary>
        private string GetFormatWords(string p, CLogicFight.CDamageInfo aDamageInfo)
        {
            TxtData aData = null;

            switch (aDamageInfo.eDamageType)
            {
                case CLogicFight.EDamageType.EDT_Dodge:
                    {
                        // 闪避
                        if (AData<TxtData>.Dict.TryGetValue(90070009, out aData))
                        {
                            return aData.Txt + p;
                        }
                    }
                    break;

                case CLogicFight.EDamageType.EDT_Block:
                    {
                        // 格挡
                        if (AData<TxtData>.Dict.TryGetValue(90070011, out aData))
                        {
                            return aData.Txt + p;
                        }
                    }
                    break;

                case CLogicFight.EDamageType.EDT_Immunity:
                    {
                        // 免疫
                        if (AData<TxtData>.Dict.TryGetValue(90070013, out aData))
                        {
                            return aData.Txt + p;
                        }
                    }
                    break;
            }
            return p;
        }
        /// <summary>
        /// Writes a degree range through the refs only for the types listed below; any other type
        /// leaves the caller's values as they were. Role sprites get the right-side ranges and all
        /// other sprites the left-side ones.
        /// </summary>
        private void GetAngleAreaForDamage(ref int min, ref int max)
        {
            switch (m_aDamageInfo.eDamageType)
            {
                case CLogicFight.EDamageType.EDT_Crit:
                    // 暴击
                    {
                        if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role)
                        {
                            // 在右侧
                            min = 210;
                            max = 260;
                        }
                        else
                        {
                            // 在左侧
                            min = 30;
                            max = 80;
                        }
                    }
                    break;

                case CLogicFight.EDamageType.EDT_Dodge:
                case CLogicFight.EDamageType.EDT_Block:
                    // 闪避、格挡
                    {
                        if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role)
                        {
                            // 在右侧
                            min = 210;
                            max = 260;
                        }
                        else
                        {
                            // 在左侧
                            min = 90;
                            // Min and max are equal here, so dodge and block on a sprite that is
                            // not a role always use exactly 90 degrees.
                            max = 90;
                        }
                    }
                    break;

                case CLogicFight.EDamageType.EDT_Immunity:
                    // 免疫
                    {
                        if (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role)
                        {
                            // 在右侧
                            min = 180;
                            max = 210;
                        }
                        else
                        {
                            // 在左侧
                            min = 0;
                            max = 30;
                        }
                    }
                    break;

                case CLogicFight.EDamageType.EDT_Heal:
                    // 加血
                    {
                        // 加血
                        min = 90;
                        // Heal uses the same range whatever the sprite type.
                        max = 120;
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the angle area for buff.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        private void GetAngleAreaForBuffData(
            ref int min,
            ref int max,
            BuffTemplate aBuffData)
        {
            // A ptype of 0 gives the positive range from 0 to 30; any other value gives the
            // mirrored range from -30 to 0.
            if (aBuffData.ptype == 0)
            {
                // 加buff
                min = 0;
                max = 30;
            }
            else
            {
                // 减buff
                min = -30;
                max = 0;
            }
        }

        /// <summary>
        /// Gets the angle area for floating damage.
        /// </summary>
        /// <param name="min">The minimum.</param>
        /// <param name="max">The maximum.</param>
        private void GetAngleAreaForFloatingDamage(ref int min, ref int max)
        {
            // 加血
            min = 120;
            // A fixed range from 120 to 150 degrees that does not depend on any input.
            max = 150;
        }

        #endregion

        #region 飘字的样式


        /// <summary>
        /// Sets the label style for damage.
        /// </summary>
        /// <param name="aDamageInfo">A damage information.</param>
        private void SetLabelStyleForDamage(CLogicFight.CDamageInfo aDamageInfo)
        {
            // Needs the target sprite as well as the label, because the color depends on its
            // sprite type.
            if (m_cFlyTextLabel == null || m_aTargetSprite == null)
            {
                return;
            }
            // Dodge, immunity and block share one style: yellow on a role sprite, orange (1, 0.7,
            // 0) on any other, at the normal size.
            if (aDamageInfo.eDamageType == CLogicFight.EDamageType.EDT_Dodge)
            {
                /// 闪避
                m_cFlyTextLabel.color =
                    (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role) ?
                        Color.yellow :
                        new Color(1, 0.7f, 0);
                m_cFlyTextLabel.fontSize = m_nFontNormalSize;
            }
            else if (aDamageInfo.eDamageType == CLogicFight.EDamageType.EDT_Immunity)
            {
                /// 免疫
                m_cFlyTextLabel.color =
                    (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role) ?
                        Color.yellow :
                        new Color(1, 0.7f, 0);
                m_cFlyTextLabel.fontSize = m_nFontNormalSize;
            }
            else if (aDamageInfo.eDamageType == CLogicFight.EDamageType.EDT_Block)
            {
                /// 格挡
                m_cFlyTextLabel.color =
                    (m_aTargetSprite.SpriteType == CSprite.ESpriteType.EST_Role) ?
                        Color.yellow :
                        new Color(1, 0.7f, 0);
                m_cFlyTextLabel.fontSize = m_nFontNormalSize;
            }
            else if (aDamageInfo.eDamageType == CLogicFight.EDamageType.EDT_Heal)
            {
                /// 加血
                m_cFlyTextLabel.fontSize = m_nFontSmallSize;
                // Heal is checked before the min-attack flag, so a heal that has that flag still
                // shows red and small.
                m_cFlyTextLabel.color = Color.red;
            }
            else if (aDamageInfo.bMinAttack)
            {
                /// 灰
                m_cFlyTextLabel.color = Color.gray;
                // Min-attack hits that are not dodge, immunity, block or heal show gray at the
                // small size; every other hit shows white.
                m_cFlyTextLabel.fontSize = m_nFontSmallSize;
            }
            else
            {
                /// 白
                m_cFlyTextLabel.color = Color.white;
                m_cFlyTextLabel.fontSize = m_nFontSmallSize;
            }
        }

        /// <summary>
        /// 设置标签样式的伤口飘浮效果。
        /// </summary>
        private void SetLabelStyleForDamageFloating()
        {
            // Resets the font style as well as size and color, so a bold or italic style from an
            // earlier use does not carry over.
            if (m_cFlyTextLabel == null)
            {
                return;
            }

            // Style
            m_cFlyTextLabel.fontStyle = FontStyle.Normal;
            // Size
            m_cFlyTextLabel.fontSize = m_nFontNormalSize;
            // Color
            m_cFlyTextLabel.color = Color.white;
        }

        /// <summary>
        /// Sets the label style for buff.
        /// </summary>
        /// <param name="aBuffData">A buff data.</param>
        private void SetLabelStyleForBuff(BuffTemplate aBuffData)
        {
            // Same rule as the angle helper: a ptype of 0 is green, any other value is red.
            if (m_cFlyTextLabel == null)
            {
                return;
            }

            // Style
            m_cFlyTextLabel.fontStyle = FontStyle.Normal;
            // Size
            m_cFlyTextLabel.fontSize = m_nFontNormalSize;
            // Color
            if (aBuffData.ptype == 0)
            {
                // 加buff
                m_cFlyTextLabel.color = Color.green;
            }
            else
            {
                // 减buff
                m_cFlyTextLabel.color = Color.red;
            }
        }

        /// <summary>
        /// Sets the label style for recovery.
        /// </summary>
        private void SetLabelStyleForRecovery()
        {
            // Recovery is green at the small size, with the font style reset to normal.
            if (m_cFlyTextLabel == null)
            {
                return;
            }

            // Style
            m_cFlyTextLabel.fontStyle = FontStyle.Normal;
            // Size
            m_cFlyTextLabel.fontSize = m_nFontSmallSize;
            // Color
            m_cFlyTextLabel.color = Color.green;
        }

        /// <summary>
        /// Sets the label style for exp.
        /// </summary>
        private void SetLabelStyleForExp()
        {
            // Exp is yellow at the small size, with the font style reset to normal.
            if (m_cFlyTextLabel == null)
            {
                return;
            }

            // Style
            m_cFlyTextLabel.fontStyle = FontStyle.Normal;
            // Size
            m_cFlyTextLabel.fontSize = m_nFontSmallSize;
            // Color
            m_cFlyTextLabel.color = Color.yellow;
        }

        /// <summary>
        /// Sets the label style for buff.
        /// </summary>
        /// <param name="aData">A buff data.</param>
        private void SetLabelStyleForBuff(CBuffData aData)
        {
            // Unlike the template overload, this one does not touch the font style, so whatever
            // style the label had before stays in place.
            if (m_cFlyTextLabel == null)
            {
                return;
            }

            // Size
            m_cFlyTextLabel.fontSize = m_nFontSmallSize;
            // Color
            if (aData.Template.ptype == 0)
            {
                // 加buff
                m_cFlyTextLabel.color = Color.green;
            }
            else
            {
                // 减buff
                m_cFlyTextLabel.color = Color.red;
            }
        }

        #endregion

    }

}
