/*
 * Shows up to three map destinations for a profession collect formula and passes the chosen map to
 * the logic for transfer. Init wires each map item's click to TransMap and each close object to
 * Close. Every show refreshes the title and items from the formula template, and Release releases
 * the item panels.
 */
using RENLABEX.Data;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiProfessionCollectMapDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("标题")]
        UILabel titleLabel;
        [SerializeField, Tooltip("所有地图项挂点")]
        UiProfessionCollectMapItemPanel[] mapPanels;
        
        [Header("事件挂点")]
        [SerializeField, Tooltip("关闭事件")]
        GameObject[] closeBtn;

        UiProfessionCollectMapLogic m_logic;

        public override void Init()
        {
            m_logic = (UiProfessionCollectMapLogic)UiLogic;
            for (int i = 0; i < mapPanels.Length; i++)
            {
                mapPanels[i].Init();
                mapPanels[i].OnClickEvent += OnClickTrans;
            }
            for (int i = 0; i < closeBtn.Length; i++)
            {
                ToolsForUI.AddClickEvent(closeBtn[i], OnClickClose);
            }
            base.Init();
        }

        private void OnClickClose(GameObject go)
        {
            m_logic.Close();
        }

        private void OnClickTrans(WorldData data)
        {
            m_logic.TransMap(data);
        }

        public override void ShowFinished()
        {
            RefreshMaps();
            base.ShowFinished();
        }

        void RefreshMaps()
        {
            if(titleLabel != null)
            {
                // The title is a format string filled with the localized text of the formula name.
                titleLabel.text = CTools.GetTextByStrID(90098545, CTools.GetTextByStrID(m_logic.formulaInfo.Template.name));
            }
            int[] mapStr = new int[3];
            // para2, para3 and para4 hold the map ids for the first, second and third panels. A
            // value that fails to parse becomes 0.
            int.TryParse(m_logic.formulaInfo.Template.para2, out mapStr[0]);
            int.TryParse(m_logic.formulaInfo.Template.para3, out mapStr[1]);
            int.TryParse(m_logic.formulaInfo.Template.para4, out mapStr[2]);
            for (int i = 0; i < mapPanels.Length; i++)
            {
                WorldData data;
                // An id with no world entry leaves data null, and SetItem turns that into a hidden
                // panel.
                LiteExtra.AData<WorldData>.Dict.TryGetValue(mapStr[i], out data);
                mapPanels[i].SetItem(data);
            }
        }

        public override void Release()
        {
            for (int i = 0; i < mapPanels.Length; i++)
            {
                mapPanels[i].Release();
            }
            base.Release();
        }
    }
}
