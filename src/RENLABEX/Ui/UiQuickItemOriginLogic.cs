/*
 * Shows a window of ways to obtain an item, opened either at a screen position or under a parent
 * transform. Both OpenByItemId overloads store the anchor, pack the item id and count into the
 * base parameters and call Open. Open loads the item row and asks IsOpen whether there is anything
 * to show; only then are the window prefab and its two row prefabs queued and the base window
 * opened. OpenFunction jumps to a chosen feature and then closes either the item tips or this
 * window.
 */
namespace RENLABEX.Ui
{
    using UnityEngine;
    using RENLABEX.Game;
    using LiteExtra;
    using LiteCommon;

    public class UiQuickItemOriginLogic : BomberUiLogicBase
    {
        private const string const_strDesignerPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ui_ItemSourceTipsWindow.prefab";
        public const string const_strFuncBtnPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab";
        public const string const_strTxtPanel = "Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_LabelModel.prefab";
        private CMoudlePlay m_aMoudlePlay;
        private RENLABEX.Data.ItemBaseData m_aItemData;
        /// <summary>
        /// Screen position anchor; Vector3.zero when opened by parent.
        /// </summary>
        private Vector3 m_vectPos;
        /// <summary>
        /// Parent anchor; null when opened by position.
        /// </summary>
        private Transform m_transPar;

        public UiQuickItemOriginLogic(CMoudlePlay aMoudlePlay)
        {
            this.m_aMoudlePlay = aMoudlePlay;
        }

        public override void Close()
        {
            // Drops the item row, so ItemData is null until the next Open.
            this.m_aItemData = null;
            base.Close();
        }

        /// <summary>
        /// True when the item has quick access entries or source buttons. Otherwise, when the text
        /// source list is non-empty and its first id is not 0, it shows a notice with the joined
        /// texts instead of the window and still returns false. Example: texts for three ids yield
        /// "A,B,C", with no trailing comma.
        /// </summary>
        private bool IsOpen()
        {
            if (this.m_aItemData == null)
            {
                return false;
            }
            bool bFlag = false;
            if ((this.m_aItemData.quick_access != null) && (this.m_aItemData.quick_access.Length > 0))
            {
                return true;
            }
            if ((this.m_aItemData.arrComfromButton != null) && (this.m_aItemData.arrComfromButton.Length > 0))
            {
                return true;
            }
            if ((!bFlag && (this.m_aItemData.arrComfromTxt != null)) && ((this.m_aItemData.arrComfromTxt.Length > 0) && (this.m_aItemData.arrComfromTxt[0] != 0)))
            {
                string format = "";
                for (int i = 0; i < this.ItemData.arrComfromTxt.Length; i++)
                {
                    if ((i + 1) >= this.ItemData.arrComfromTxt.Length)
                    {
                        format = format + CTools.GetTextByStrID(this.ItemData.arrComfromTxt[i]);
                    }
                    else
                    {
                        format = format + CTools.GetTextByStrID(this.ItemData.arrComfromTxt[i]) + ",";
                    }
                }
                this.m_aMoudlePlay.ShowNotice(CTools.GetTextByStrID(90095007, new object[] { format }), 0, true, false);
            }
            return false;
        }

        /// <summary>
        /// Position anchor: clears any parent, so OpenFunction treats the window as anchored only
        /// when the position is more than 0.1 from the origin.
        /// </summary>
        public void OpenByItemId(Vector3 vectPos, int nItemId, int nNum = 1)
        {
            this.m_vectPos = vectPos;
            this.m_transPar = null;
            base.SetupParas(new object[] { nItemId, nNum });
            this.Open();
        }

        /// <summary>
        /// Parent anchor: the position is zeroed, so with no parent OpenFunction closes this
        /// window.
        /// </summary>
        public void OpenByItemId(int nItemId, Transform transPar = null, int nNum = 1)
        {
            this.m_transPar = transPar;
            this.m_vectPos = Vector3.zero;
            base.SetupParas(new object[] { nItemId, nNum });
            this.Open();
        }

        /// <summary>
        /// After the feature opens, an anchored window (a parent, or a position more than 0.1 from
        /// the origin) stays, and only the item tips close if showing. An unanchored one closes
        /// itself. Example: OpenByItemId(Vector3.zero, id) counts as unanchored.
        /// </summary>
        public void OpenFunction(E_UIForType eType, int nPar1, int nPar2)
        {
            this.MoudlePlay.OpenFunction(eType, nPar1, nPar2);
            if ((m_transPar != null) || (Vector3.Distance(this.m_vectPos, Vector3.zero) > 0.1f))
            {
                if (MoudlePlay.ItemLogic.ItemTipsLogic.IsShowing)
                {
                    this.MoudlePlay.ItemLogic.ItemTipsLogic.Close();
                }
            }
            else
            {
                this.Close();
            }
        }

        /// <summary>
        /// Paras[0] must hold a boxed int item id. An id missing from the table leaves m_aItemData
        /// null, and nothing opens. Without a second parameter, nQuickBuyNum keeps its earlier
        /// value.
        /// </summary>
        public override void Open()
        {
            if ((this.Paras != null) && (this.Paras.Length >= 1))
            {
                int iId = (int) this.Paras[0];
                if (AData<RENLABEX.Data.ItemBaseData>.Dict.TryGetValue(iId, out this.m_aItemData))
                {
                    if (this.Paras.Length > 1)
                    {
                        this.nQuickBuyNum = (int) this.Paras[1];
                    }
                    if (this.IsOpen())
                    {
                        base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ui_ItemSourceTipsWindow.prefab", BomberUiLogicBase.TUiResourceType.EUi, false);
                        base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_ButtonModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
                        base.AddNeedResources("Assets/Source_UI/UISource/Source_Prefab/package_ui_ItemSourceTipsWindow/ItemSourceTipsWindow_ItemSource_LabelModel.prefab", BomberUiLogicBase.TUiResourceType.EPanel, false);
                        base.Open();
                    }
                }
            }
        }
        public RENLABEX.Data.ItemBaseData ItemData
        {
            get
            {
                return this.m_aItemData;
            }
        }

        public int nQuickBuyNum { get; private set; }

        public Vector3 VectPos
        {
            get
            {
                return this.m_vectPos;
            }
        }

        public Transform TransPar
        {
            get
            {
                return this.m_transPar;
            }
        }

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_aMoudlePlay;
            }
        }
    }
}
