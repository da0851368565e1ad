/*
 * Backs the marriage letter-change window. SetUpLetter stores the current and the new letter id
 * for the view, and two helpers scan the MarryEquipData table. One helper finds the row whose
 * substitution pair matches both ids. The other returns the title of the first row whose next
 * substitution equals a given letter.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiMarriageChangeLetterLogic : BomberUiLogicBase
    {
        const string const_StrPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_MarryWindow/ui_ChangeLetterWindow.prefab";
        public CMarriageLogic MarriageLogic { get; private set; }
        public UiMarriageChangeLetterLogic(CMarriageLogic m_iLogic)
        {
            MarriageLogic = m_iLogic;
        }

        public int CurLetterId { get; private set; }
        public int NewLetterId { get; private set; }

        public override void Open()
        {
            if (IsShowing)
            {
                Close();
            }
            AddNeedResources(const_StrPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            base.Close();
        }
        /// <summary>
        /// Only stores the ids and does not refresh the window; the view reads them back through
        /// CurLetterId and NewLetterId.
        /// </summary>
        public void SetUpLetter(int curLetterId, int newLetterId)
        {
            CurLetterId = curLetterId;
            NewLetterId = newLetterId;
        }

        public MarryEquipData GetMarryEquipDataByLetterId(int curLetterId, int newLetterId)
        {
            // A linear scan over every key: if several rows share the same pair, dictionary
            // enumeration order decides which one is returned, and null means there is no match.
            foreach (var item in AData<MarryEquipData>.Dict.Keys)
            {
                MarryEquipData curEquipData = null;
                if (AData<MarryEquipData>.Dict.TryGetValue(item, out curEquipData))
                {
                    if (curEquipData.subsitituion_last==curLetterId&&curEquipData.subsititution_next==newLetterId)
                    {
                        return curEquipData;
                    }
                }
            }
            return null;
        }

        public int GetMarryTitleByLetterId(int letterId)
        {
            foreach (var item in AData<MarryEquipData>.Dict.Keys)
            {
                MarryEquipData curEquipData = null;
                if (AData<MarryEquipData>.Dict.TryGetValue(item, out curEquipData))
                {
                    if (curEquipData.subsititution_next == letterId)
                    {
                        return curEquipData.title;
                    }
                }
            }
            // 0 is returned when no row has letterId as its next substitution, which callers
            // cannot tell apart from a row whose title is 0.
            return 0;
        }
    }

}
