/*
 * Draws one medal slot: an add sign when no medal is shown, or the medal's icon, season sprite and
 * tag when one is, plus a red point, a grayed forbidden state and a put-on effect. SetUI stores
 * the slot index and a click callback, and both clickable objects report that index through
 * OnClick. Release clears the index and the callback and unloads the effect.
 */
using UnityEngine;
using System;
using RENLABEX.Ui;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

/// <summary>
/// Ui medal item panel.
/// </summary>
public class UiMedalItemPanel : UiItemCommonPanelBase 
{
    [SerializeField, Header("加号节点")]
    GameObject mAddRoot;

    [SerializeField, Header("镶嵌后节点")]
    GameObject mShowRoot;

    [SerializeField, Header("发光底")]
    RenlabexUISprite mOpenBg;

    [SerializeField, Header("赛季")]
    RenlabexUISprite mSeason;

    [SerializeField, Header("ICON")]
    RenlabexUISprite mIcon;

    [SerializeField, Header("红点")]
    GameObject mRedPoint;

    [SerializeField, Header("可点击对象")]
    GameObject mClickObj;

    [SerializeField, Header("加号可点击对象")]
    GameObject mClickAddObj;

    [SerializeField, Header("镶嵌特效")]
    UiEffectLoadPanel mPutonEffect;

    [SerializeField, Header("图标变灰列表")]
    RenlabexUISprite[] m_arrGraySprites;

    [SerializeField, Header("tween 动画")]
    UITweener Tweener;

    Action<int> EventClick;

    /// <summary>
    /// Slot index passed to the click callback; it is -1 after Release.
    /// </summary>
    int nIndex = -1;

    /// <summary>
    /// Tween components found on the Tweener's object on the first PlayTween call and cached there.
    /// </summary>
    TweenAlpha UITweenAlpha;

    TweenScale UITweenScale;

    public override void Release()
    {
        // Clearing the callback makes any click after Release do nothing.
        nIndex = -1;
        EventClick = null;

        if(mPutonEffect != null)
        {
            mPutonEffect.RemoveUiEffect();
            mPutonEffect.Release();
        }
    }

    public void SetUI(CMedalHoleInfo _info,int _index,Action<int> _onclick)
    {
        if (mPutonEffect != null)
        {
            // The effect panel gets this panel's UI logic before anything can play it.
            mPutonEffect.UiLogic = base.UiLogic;
        }
        nIndex = _index;
        // A null info leaves the slot as it was and sets no click callback, although the index is
        // still stored.
        if (_info != null)
        {
            bool bFengJin = _info.mHoleState == EMedaHoleState.Forbidden;

            ToolsForUI.FastSetActive(mRedPoint, _info.bShowRedPoint);
            ToolsForUI.FastSetActive(mOpenBg, true);

            // The medal root shows for an opened or forbidden slot that holds a medal. Any other
            // state, or a missing medal, shows the add sign instead.
            bool bYiKaiQi = (_info.mHoleState == EMedaHoleState.Opened || bFengJin) && _info.mMedal != null;
            ToolsForUI.FastSetActive(mAddRoot, !bYiKaiQi);
            ToolsForUI.FastSetActive(mShowRoot, bYiKaiQi);
            if (bYiKaiQi && _info.mMedal != null)
            {
                if (AData<ItemBaseData>.Dict.ContainsKey(_info.mMedal.nId))
                {
                    SetTag(AData<ItemBaseData>.Dict[_info.mMedal.nId]);
                }
                SetIcon(mIcon, _info.mMedal.strIconPath, null, false);
                SetIcon(mSeason, _info.mMedal.strSeasonId, null, false);
            }

            if (m_arrGraySprites != null)
            {
                for (int i = 0; i < m_arrGraySprites.Length; i++)
                {
                    if (m_arrGraySprites[i] != null)
                    {
                        // A forbidden slot grays every listed sprite, and any other state restores
                        // their color.
                        m_arrGraySprites[i].gray = bFengJin;
                    }
                }
            }


            if(mClickObj != null)
            {
                // Disabling the colliders of a forbidden slot keeps clicks from reaching OnClick.
                // Both objects must carry a BoxCollider.
                mClickObj.GetComponent<BoxCollider>().enabled = !bFengJin;
            }
            if (mClickAddObj != null)
            {
                mClickAddObj.GetComponent<BoxCollider>().enabled = !bFengJin;
            }

            EventClick = _onclick;
            ToolsForUI.AddClickEvent(mClickObj, OnClick);
            ToolsForUI.AddClickEvent(mClickAddObj, OnClick);
        }
    }

    public void RfreshRedPoint(bool _bShow)
    {
        ToolsForUI.FastSetActive(mRedPoint, _bShow);
    }

    void OnClick(GameObject go)
    {
        if (EventClick != null)
        {
            EventClick(nIndex);
        }
    }

    public void PlayPutOnEffect()
    {
        if (mPutonEffect != null)
        {
            mPutonEffect.SetUpEffectShowSwitch(true);
        }
    }

    /// <summary>
    /// 播放tween动画.
    /// </summary>
    public void PlayTween(bool _bplay)
    {
        if (Tweener != null)
        {
            #region 重复利用tween,因为每次销毁ui时，tween组件会被释放掉，所以如果存在就不重复get
            // The components are looked up once and reused on later calls.
            if (UITweenAlpha == null)
            {
                UITweenAlpha = Tweener.gameObject.GetComponent<TweenAlpha>();

            }
            if (UITweenScale == null)
            {
                UITweenScale = Tweener.gameObject.GetComponent<TweenScale>();
            }
            #endregion
            if (UITweenAlpha != null)
            {
                // Playing enables the tween and plays it forward from its current state. Stopping
                // only disables it and leaves its values where they are.
                if (_bplay)
                {
                    UITweenAlpha.enabled = true;
                    UITweenAlpha.PlayForward();
                }
                else
                {
                    UITweenAlpha.enabled = false;
                }

            }
            if (UITweenScale != null)
            {
                if (_bplay)
                {
                    UITweenScale.enabled = true;
                    UITweenScale.PlayForward();
                }
                else
                {
                    UITweenScale.enabled = false;
                }

            }
        }
        
    }

}
