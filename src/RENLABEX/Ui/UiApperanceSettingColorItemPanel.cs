/*
 * Shows one color swatch in the appearance settings list. The owner calls InitItem with a color ID
 * and the item's list position, and the item picks its icon and tint from the color data or from
 * an unusable state. A click hands the stored position back through ClickNotice, and Release drops
 * that listener.
 */
using UnityEngine;
using System;
using RENLABEX.Data;
using LiteExtra;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiApperanceSettingColorItemPanel : NGUIDesignerBase
    {
        #region *function

        /// <summary>
        /// The index is stored before anything else, so a click reports the right position even
        /// when the color lookup fails. isInCreatRole picks between two icon IDs in each branch.
        /// </summary>
        public void InitItem(int _TheColorID, int theIndex, bool isTheCanNotUse = false, bool isInCreatRole = true)
        {
            theIndex_InParent = theIndex;
            if (the_Sprite == null)
            {
                the_Sprite = GetComponentInChildren<UIDragScrollView>();
            }
            if (the_Sprite != null)
            {
                // Turning the drag script off and then on makes Unity run its OnDisable and
                // OnEnable again.
                the_Sprite.enabled = false;
                the_Sprite.enabled = true;
            }

            // Unusable items skip the color lookup entirely and show a white tint with their own
            // icon.
            if (isTheCanNotUse)
            {
                if (theSprite != null)
                {
                    theSprite.color = Color.white;
                }
                if (isInCreatRole)
                {
                    SetIcon(theSprite, 91203488);
                }
                else
                {
                    SetIcon(theSprite, 91203487);
                }

               
            }
            else
            {
                // When the lookup fails, neither the icon nor the tint changes, so the item keeps
                // whatever look it had before.
                if (AData<TheColorData>.Dict.TryGetValue(_TheColorID, out curColorData))
                {
                    if (isInCreatRole)
                    {
                        SetIcon(theSprite, 91203503);
                    }
                    else
                    {
                        SetIcon(theSprite, 91203502);
                    }

                    if (theSprite != null)
                    {
                        theSprite.color =curColorData.tone_icon;
                    }

                   
                }
            }
        }
        public void RevertItem()
        {

        }

		#endregion

        #region *field

        [SerializeField, Header("图片")]
        UISprite theSprite;

        [SerializeField, Header("拖拽脚本")]
        UIDragScrollView the_Sprite;

		#endregion

        #region *response method

        [BomberUiMethodEditor]
        void OnClcikTheItem()
        {
            if (ClickNotice != null)
            {
                // Sends the position stored by InitItem, or -1 if InitItem never ran.
                ClickNotice(theIndex_InParent);
            }
        }
        public TheColorData curColorData;
        public Action<int> ClickNotice;

        public int theIndex_InParent = -1; //在列表中的位置
        #endregion

        #region *dispose *life

        public override void Release()
        {
            // The listener is cleared before the base release so this item stops referencing the
            // list owner's handler.
            ClickNotice = null;
            base.Release();
        }


        #endregion
    }
}
