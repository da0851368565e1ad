/*
 * Plays a clip on the attached Animation when the animation-event proxy raises an event whose
 * index matches OptionType. The handler is subscribed to the proxy's EvtHandle on enable and
 * unsubscribed on disable, so it is attached only while the component is enabled. A separate path
 * gathers WingAnimation components from the children of wing attachments found two levels above
 * the proxy. They are cached in mWingAni so that PlayWingAnim can pass one clip name to all of
 * them.
 */
using UnityEngine;

public class HudAnimation : MonoBehaviour {

    public Animation m_ani;
    public AniEventProxy m_aniEvtProxy;
    public E_OptionType OptionType = E_OptionType.E_OptionType_HudAnimation; 

    //翅膀动画
    private WingAnimation[] mWingAni = null;
    /// <summary>
    /// Guards the wing search in InitWindAnim: once true, the search is not repeated, even if it
    /// found nothing and mWingAni stayed null.
    /// </summary>
    private bool mHasWingAni = false;

    void OnEnable()
    {
        // Without a proxy there is nothing to subscribe to, so the wing state is left untouched as
        // well.
        if(null == m_aniEvtProxy)
        {
            return;
        }

        mHasWingAni = true;
        mWingAni = null;
        m_aniEvtProxy.EvtHandle += HandleAniEvent;
    }

    void InitWindAnim()
    {
        if(null == mWingAni && false == mHasWingAni)
        {
            // The attachment holder is looked up on the proxy's grandparent, so both parent levels
            // must exist; otherwise the search ends with mWingAni still null.
            if(null != m_aniEvtProxy.transform.parent && null != m_aniEvtProxy.transform.parent.parent)
            {
                AttachmentBase aLinker = m_aniEvtProxy.transform.parent.parent.GetComponent<AttachmentBase>();
                if(null != aLinker)
                {
                    var aAttachments = aLinker.GetAttachmentsByType(TAttachmentType.TAttachmentType_WING_ATTACHMENT);
                    if (null != aAttachments && aAttachments.Count > 0)
                    {
                        var aWindAnims = new System.Collections.Generic.List<WingAnimation>();
                        for (int i = 0; i < aAttachments.Count; ++i)
                        {
                            if (null == aAttachments[i])
                                continue;
                            // Only direct children of each wing attachment are checked, so
                            // WingAnimation components deeper in the hierarchy are not collected.
                            for (int j = 0; j < aAttachments[i].transform.childCount; ++j)
                            {
                                var tran = aAttachments[i].transform.GetChild(j);
                                if (null != tran)
                                {
                                    var wind_anim = tran.GetComponent<WingAnimation>();
                                    if (null != wind_anim)
                                    {
                                        aWindAnims.Add(wind_anim);
                                    }
                                }
                            }
                        }
                        mWingAni = aWindAnims.ToArray();
                    }
                }
            }

            mHasWingAni = true;
        }

    }

    void PlayWingAnim(string strClipName)
    {
        // Does nothing until the search has filled mWingAni; null entries in the array are
        // skipped.
        if(null != mWingAni)
        {
            for(int i = 0; i < mWingAni.Length; ++i)
            {
                if (null != mWingAni[i])
                {
                    mWingAni[i].Play( strClipName );
                }
            }
        }
    }

    void HandleAniEvent(string strClipName, int nIndex, string strAttachmentAndEffectPath)
    {
        // An event's index names the option type it targets, and a clip plays here only when it
        // equals OptionType's numeric value.
        if (null == m_ani || nIndex != (int)OptionType)
        {
            return;
        }

        m_ani.Play(strClipName);
    }

    void OnDisable()
    {
        if(null == m_aniEvtProxy)
        {
            return;
        }

        mWingAni = null;
        // Pairs with the += in OnEnable so repeated enable and disable cycles do not stack
        // duplicate handlers on the proxy.
        m_aniEvtProxy.EvtHandle -= HandleAniEvent;
    }
}
