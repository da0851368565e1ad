/*
 * Gives derived activity-info panels a helper that switches a GameObject on or off through
 * NGUITools.SetActive and ignores a null object.
 */
namespace  RENLABEX.Ui
{
    public class UiMyDragonTeamActivityInfoPanel  : NGUIPanelBase
    {
        public void SetActive(UnityEngine.GameObject obj,bool active)
        {
            if (obj != null)
            {
                NGUITools.SetActive(obj, active);
            }
        }
    }
}
