/*
 * Extension helpers that show or hide a GameObject, or a component's GameObject, skipping null
 * targets and calling SetActive only when the object's own active flag differs from the requested
 * state.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    public static class CommonDesigner
    {
        public static void SetObjectVisable(this GameObject pObj, bool bVisable)
        {
            if (pObj == null)
            {
                return;
            }
            // This compares activeSelf, not activeInHierarchy, so an object under an inactive
            // parent still counts as already shown.
            if (pObj.activeSelf != bVisable)
            {
                pObj.SetActive(bVisable);
            }
        }

        public static void SetObjectVisable(this Component pObj, bool bVisable)
        {
            if (pObj == null)
            {
                return;
            }
            if (pObj.gameObject == null)
            {
                return;
            }
            if (pObj.gameObject.activeSelf != bVisable)
            {
                pObj.gameObject.SetActive(bVisable);
            }
        }
    }//CommonDesigner end
}


//namespace Ui
