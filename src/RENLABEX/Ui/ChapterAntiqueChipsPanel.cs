/*
 * Switches the chip panel between three looks. SetEmpty hides the full portrait and every chip,
 * SetFinished shows the portrait and hides every chip, and ShowChips turns on the chip at one
 * index. ShowChips hides nothing, so chips turned on by earlier calls stay on until SetEmpty or
 * SetFinished runs.
 */
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 章节系统---古玩碎片面板
    /// </summary>
    [BomberUiPanelEditor]
    public class ChapterAntiqueChipsPanel :  NGUIPanelBase
    {
        [Header("古董完整图")]
        public GameObject antiquePortrait;

        [Header("古董碎片")]
        public GameObject[] antiqueChips;

        public void SetEmpty()
        {
            if (antiquePortrait != null)
            {
                antiquePortrait.SetActive(false);
            }
            for (int i = 0; i < antiqueChips.Length; i++)
            {
                if (antiqueChips[i] != null)
                {
                    antiqueChips[i].SetActive(false);
                }
            }
        }

        public void SetFinished()
        {
            if (antiquePortrait != null)
            {
                antiquePortrait.SetActive(true);
            }
            for (int i = 0; i < antiqueChips.Length; i++)
            {
                if (antiqueChips[i] != null)
                {
                    antiqueChips[i].SetActive(false);
                }
            }
        }

        public void ShowChips(int index)
        {
            for (int i = 0; i < antiqueChips.Length; i++)
            {
                // An index with no matching slot, or a null slot, changes nothing.
                if (antiqueChips[i] != null && i == index)
                {
                    antiqueChips[i].SetActive(true);
                }
            }
        }
    }
}
