/*
 * Shows or hides a widget, fading it in when shown. Set(true) activates the widget and replays a
 * half-second alpha tween from 0 to 1 on this object; Set(false) stops that tween and deactivates
 * the widget.
 */
using UnityEngine;



public class HiddenAndAppear : MonoBehaviour
{
    [SerializeField]
    private UIWidget _widget;
    [SerializeField]
    private GameObject _fx;

    private TweenAlpha _alpha;

    private void _Hidden()
    {
        if (null != _alpha)
        {
            _alpha.enabled = false;
        }

        if (null != _widget)
        {
            _widget.gameObject.SetActive(false);
        }
    }
    private void _Appear()
    {
        if (null != _widget)
        {
            _widget.gameObject.SetActive(true);
        }

        // The tween is created on the first reveal and reused for every later one.
        if (null == _alpha)
        {
            _alpha = TweenAlpha.Begin(gameObject, 0.5f, 1);
            _alpha.from = 0;
            _alpha.to = 1;
        }
        // Rewinding to alpha 0 makes each reveal fade in fully, even if the previous fade was cut
        // short.
        _alpha.ResetToBeginning();
        _alpha.PlayForward();
    }

    public void Set(bool b)
    {
        if (b)
        {
            _Appear();
        }
        else
        {
            _Hidden();
        }
    }
}
