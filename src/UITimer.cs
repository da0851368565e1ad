/*
 * Shows a countdown in a UILabel, refreshing it at most about every 300 TickCount units and
 * stopping once nothing remains.
 */
using UnityEngine;

public class UITimer : MonoBehaviour
{
    /// <summary>
    /// UILabel to update.
    /// </summary>
    public UILabel label;

    public int countdown_ms;

    public STYLE style = STYLE.HH_mm_ss;

    private int m_nLastRefreshTime;

    public void Begin(int _MS)
    {
        // countdown_ms becomes an absolute deadline, which is why Awake passes the inspector
        // duration through here; 5000 at tick 100000 gives 105000.
        countdown_ms = _MS + CTools.TickCount();

        Refresh();
    }

    int remaining
    {
        get
        {
            int left =  countdown_ms - CTools.TickCount();
            // Past the deadline reads as 0 rather than a negative amount.
            if (left < 0)
            {
                return 0;
            }
            else
            {
                return left;
            }
        }
    }

    void Update()
    {
        // A deadline of 0 or below means stopped, which Update itself sets after the final
        // refresh.
        if (countdown_ms <= 0)
            return;

        // Elapsed time since last refresh
        if (CTools.TickCount() - m_nLastRefreshTime > 300)
        {
            // Update the label
            Refresh();

            if (remaining == 0)
            {
                countdown_ms = 0;
            }
        }
    }

    void Awake()
    {
        Begin(countdown_ms);
    }

    void Refresh()
    {
        // Any text?
        m_nLastRefreshTime = CTools.TickCount();
        if (label != null)
        {
            if (style.Equals(STYLE.mm_ss))
            {
                label.text = CTools.Get00_00TimeFormat(remaining);
            }
            else if (style.Equals(STYLE.HH_mm_ss))
            {
                label.text = CTools.Get00_00_00TimeFormat(remaining);
            }
            else if (style.Equals(STYLE.s))
            {
                // Seconds are truncated, so 4999 remaining shows "4".
                label.text = (this.remaining / 1000).ToString();
            }
        }
    }
}
