/*
 * Shows a text tip bubble for a currency and places it beside an anchor transform taken from the
 * tip's logic object. Init reads the text, display type, auto-close time and anchor from that
 * logic. It calls Setup to fill the label and size the background, then calls the base Init, then
 * moves the bubble next to the anchor. Release stops the auto-close timer.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
public class UiRoleInfoCurrencyTipDesigner : NGUIDesignerBase
{

    public UILabel m_uiRoleInfoCurrencyTipLabel;

    /// <summary>
    /// 显示Tip的位置
    /// </summary>
    public Transform m_traParent;

    /// <summary>
    /// 背景图片
    /// </summary>
    public UISprite uiSpriteBackground;

    private UiCurrencyTipLogic m_uiCurrencyTipLogic;

    private int PaddingY = 0;
    /// <summary>
    /// The background type is set here, before base.Init runs. The anchor placement runs only after
    /// base.Init.
    /// </summary>
    public override void Init()
    {
        if (UiLogic != null)
        {
            //打开界面显示传过来的名字
            m_uiCurrencyTipLogic = (UiCurrencyTipLogic)UiLogic;
            if (m_uiCurrencyTipLogic.strValue != null)
            {
                Setup(m_uiCurrencyTipLogic.strValue);
            }
            //如果该tip为阻挡全屏泡泡
            if (m_uiCurrencyTipLogic.CurrencyTipShowType == E_CurrencyTipShowType.E_BubbleType_Block)
            {
                m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.Opaque;
                if (m_uiCurrencyTipLogic.nShowTime > 0)
                {
                    // The timer is registered with this designer as its owner, so the
                    // TimeCallBack.StopAllSelf(this) call in Release cancels it if the panel
                    // closes first.
                    TimeCallBack.BeginForNormalCallBack(this, m_uiCurrencyTipLogic.nShowTime, obj => { UiLogic.Close(); });
                }
            }
            else
            {
                m_eBackgroundType = BomberUiLogicBase.E_BackGroundType.None;
            }
        }
            base.Init();
        if (m_uiCurrencyTipLogic != null && m_uiCurrencyTipLogic.traPoint != null)
        {
            // The first child is moved under the anchor and zeroed, then given back its old
            // parent. Unity keeps world position when a parent changes, so the child ends up on
            // the anchor's world position in its old parent's local space.
            Transform aTransform = transform.GetChild(0);
            if (aTransform != null)
            {
                Transform aOldParent = aTransform.parent;
                aTransform.transform.parent = m_uiCurrencyTipLogic.traPoint;
                aTransform.transform.localPosition = Vector3.zero;
                aTransform.transform.parent = aOldParent;
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiCurrencyTipLogic.traPoint);
                if (uiSpriteBackground != null)
                {
                    Vector3 aVector3 = aTransform.transform.localPosition;
                    // The bubble is pushed toward the centre on each axis by half the anchor's
                    // bounds plus half the background. For example, x = 200 with an anchor 100
                    // wide and a background 300 wide gives 200 - (50 + 150) = 0.
                    if (aVector3.x > 0)
                    {
                        aVector3.x -= aBounds.size.x/2 + uiSpriteBackground.width/2f;
                    }
                    else
                    {
                        aVector3.x += aBounds.size.x/2 + uiSpriteBackground.width/2f;
                    }
                    if (aVector3.y > 0)
                    {
                        aVector3.y -=aBounds.size.y/2+ uiSpriteBackground.height/2f;
                    }
                    else
                    {
                        aVector3.y += aBounds.size.y/2 + uiSpriteBackground.height/2f;
                    }
                    aTransform.transform.localPosition = aVector3;
                }
               
            }
        }


    }

    /// <summary>
    /// 设置信息
    /// </summary>
    /// <param name="strTxt"></param>
    public void Setup(string strTxt)
    {
        //设置显示文本信息
        if (m_uiRoleInfoCurrencyTipLabel != null)
        {
            m_uiRoleInfoCurrencyTipLabel.text = strTxt;
        }
        if (m_traParent != null)
        {
            //设置相应的位置
            if (uiSpriteBackground != null)
            {
                // The label is measured after its text is set. The background's height becomes the
                // label height plus minHeight, truncated to int, so a label 40.6 high with
                // minHeight 30 gives 70.
                Bounds aBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiRoleInfoCurrencyTipLabel.transform);
                float fH = aBounds.size.y;
                uiSpriteBackground.height = (int)(fH + uiSpriteBackground.minHeight);
                //设置位置真正的位置
                m_uiRoleInfoCurrencyTipLabel.transform.parent = uiSpriteBackground.transform;
                // The label is centred in the background under the Center pivot. The pivot is then
                // switched to Left, which NGUI does by moving the transform to the left edge while
                // the text stays visually centred.
                m_uiRoleInfoCurrencyTipLabel.pivot = UIWidget.Pivot.Center;
                m_uiRoleInfoCurrencyTipLabel.transform.localPosition = Vector3.zero;
                m_uiRoleInfoCurrencyTipLabel.pivot = UIWidget.Pivot.Left;
                var aVector = m_uiRoleInfoCurrencyTipLabel.transform.localPosition;
                // Y is replaced outright by a quarter of minHeight downward, while x keeps the
                // left-edge value and adds a quarter of minWidth.
                aVector.y = uiSpriteBackground.minHeight*(-0.25f);
                aVector.x += uiSpriteBackground.minWidth*(0.25f);
                m_uiRoleInfoCurrencyTipLabel.transform.localPosition = aVector;
            }
        }
    }
    public override void Release()
    {
        // This cancels any pending auto-close callback started in Init before the base release.
        TimeCallBack.StopAllSelf(this);
        base.Release();
    }
}
}
