/*
 * Wraps a UIToggle that, when clicked, switches itself on and passes its linked obj to OnClick;
 * Init must run to register the click.
 */
using RENLABEX.Game;
using RENLABEX.Ui;

using UnityEngine;

public class UiTombOrderTogglePanel : NGUIPanelBase
{
    public UIToggle Toggle;
    public PanelEnum panelEnum;
    public GameObject obj;

    public System.Action<GameObject> OnClick;

    public void Init()
    {
        base.Init();
        ToolsForUI.AddClickEvent(Toggle,OnClickToggle);
    }

    /// <summary>
    /// With no OnClick listener, a click leaves the toggle untouched.
    /// </summary>
    public void OnClickToggle(GameObject go)
    {
        if (OnClick != null)
        {
            Toggle.Set(true);
            OnClick(obj);
        }
    }
}
