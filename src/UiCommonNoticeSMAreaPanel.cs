/*
 * Horizontal marquee for queued strings. Init appends to m_ltStr and, if nothing is scrolling,
 * startMove puts the first string at the right border. The move coroutine then slides it left
 * until its right edge passes the left border and starts the next string. When the queue is empty
 * the panel hides, unless SetFalse has turned on continue mode; then EventAntiqueDesRepeat is
 * raised and the panel stays visible. SetPlayFinish clears the queue and leaves continue mode.
 */
using System.Collections;
using System.Collections.Generic;
using LiteCommon.Coroutine;
using UnityEngine;
public class UiCommonNoticeSMAreaPanel : RENLABEX.Ui.NGUIPanelBase
{
    public UISprite m_sprBg;
    public UILabel m_ulableTxt;
    [SerializeField]
    [Tooltip("需要隐藏的挂点")]
    private List<GameObject> m_arrHideObj = new List<GameObject>();
    public int m_BorderValue = 6;
    private bool m_bIsStart = false;
    public System.Collections.Generic.List<string> m_ltStr = new System.Collections.Generic.List<string>();
    public float m_fSpeed = 1;
    public float m_nLeftBorder = 0;
    public float m_nRightBorder = 0;
    private bool m_bIsInitBorder = false;
    public DelegateAntiqueDesRepeat EventAntiqueDesRepeat;
    private bool m_bIsContinue = false;

    public delegate void DelegateAntiqueDesRepeat();

    public void Init(string str)
    {
        m_ltStr.Add(str);
        if (!m_bIsInitBorder)
        {
            // Before the first Init the two border fields hold inspector offsets, and this block
            // turns them into positions. Example: a background at x 0 with width 600, offsets of 0
            // and BorderValue 6 give left 0 and right 600 - 100 = 500.
            m_nLeftBorder = m_sprBg.transform.localPosition.x - m_nLeftBorder;
            m_nRightBorder = m_sprBg.transform.localPosition.x + m_sprBg.width + m_nRightBorder; ;
            float res = (m_nRightBorder - m_nLeftBorder) / m_BorderValue;
            m_nRightBorder = m_nRightBorder - res; 
            m_bIsInitBorder = true;
        }
        if (!m_bIsStart)
        {
            m_bIsStart = true;
            m_ulableTxt.text = string.Empty;
            this.startMove();
        }
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
    }
    private void startMove()
    {
        if (m_ltStr.Count > 0)
        {
            // Each string starts at the right border, so every scroll begins from the same place.
            m_ulableTxt.transform.localPosition = new Vector3(m_nRightBorder, 0, 0);
            m_ulableTxt.text = m_ltStr[0];
            m_ltStr.RemoveAt(0);
            CoroutineManager.Instance.StartCoroutineSingle(move());
        }
        else
        {
            m_bIsStart = false;
            m_ulableTxt.text = string.Empty;
            if (m_bIsContinue)
            {
                if (EventAntiqueDesRepeat != null)
                {
                    EventAntiqueDesRepeat();
                }
                return;
            }
            CoroutineManager.Instance.StopCoroutine(move());
            this.gameObject.SetActive(false);
        }
    }

    public void ConcealGameObject()
    {
        CoroutineManager.Instance.StopCoroutine(move());
        this.gameObject.SetActive(false);
        // Hiding also subscribes HideSMArea to the notice manager's hide event; Release
        // unsubscribes it.
        RENLABEX.Game.CGameMaster.Instance.UICommonNotice.EventHideSMArea += HideSMArea;
    } 

    private void HideSMArea(bool HideKey)
    {
        if (m_arrHideObj != null && m_arrHideObj.Count > 0)
        {
            for (int i = 0; i < m_arrHideObj.Count; ++i)
            {
                if (m_arrHideObj[i] != null)
                {
                    // HideKey goes straight to SetActive, so true shows the listed objects and
                    // false hides them.
                    m_arrHideObj[i].SetActive(HideKey);
                }
            }
        }
    }

    IEnumerator move()
    {
        // The loop ends once the label's right edge (x + width) reaches or passes the left border.
        while (m_ulableTxt.transform.localPosition.x + m_ulableTxt.width > m_nLeftBorder)
        {
            Vector3 v3 = m_ulableTxt.transform.localPosition;
            // Speed is in hundreds of units per second: m_fSpeed 1 moves 100 units per second at
            // any frame rate.
            v3.x = v3.x - m_fSpeed * 100  * Time.deltaTime;
            m_ulableTxt.transform.localPosition = v3;
            yield return null;
        }
        this.startMove();
    }

    public void SetFalse()
    {
        // Clearing m_bIsInitBorder makes the next Init recompute the borders from the field
        // values.
        m_bIsInitBorder = false;
        m_bIsStart = false;
        m_bIsContinue = true;
    }

    public void SetPlayFinish()
    {
        m_ltStr.Clear();
        m_bIsContinue = false;
        // With the queue empty and continue mode off, startMove clears the text and hides the
        // panel.
        startMove();
    }

    public override void Release()
    {
        // Removes the hide handler that ConcealGameObject subscribed.
        RENLABEX.Game.CGameMaster.Instance.UICommonNotice.EventHideSMArea -= HideSMArea;
    }
}
