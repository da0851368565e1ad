/*
 * Groups of archive entries are built as an ArchiveGroup that holds ArchiveModel objects. The
 * virtual methods of ArchiveModel give neutral defaults: icon 0, quality 0, not gray, no red
 * point, and a click that does nothing. AchieveItemModel overrides icon, quality and click by
 * looking up its id in the ItemBaseData table on first use and caching the row it finds.
 */
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class ArchiveGroup
    {
        public List<ArchiveModel> arrArchive;

        /// <summary>
        /// String table id. StrName resolves it through CTools on every read, so the text is never
        /// cached.
        /// </summary>
        private int nNameId;

        public string StrName
        {
            get
            {
                return CTools.GetTextByStrID(nNameId);
            }
        }

        public int nQuality
        {
            get;
            private set;
        }

        /// <summary>
        /// Quality defaults to -1 when the caller gives none. The member list starts empty and is
        /// filled through Add.
        /// </summary>
        public ArchiveGroup(int nStrNameID, int _nQuality = -1)
        {
            nNameId = nStrNameID;
            nQuality = _nQuality;
            arrArchive = new List<ArchiveModel>();
        }

        public void Add(ArchiveModel aModel)
        {
            arrArchive.Add(aModel);
        }
    }

    public class ArchiveModel
    {
        protected int nArchiveModel;

        public ArchiveModel(int nArchiveId)
        {
            nArchiveModel = nArchiveId;
        }

        public virtual int GetIconID()
        {
            return 0;
        }

        public virtual bool IsGray()
        {
            return false;
        }

        public virtual bool IsRedPoint()
        {
            return false;
        }

        public virtual void OnClickMe()
        {

        }

        public virtual int GetQuality()
        {
            return 0;
        }
    }

    public class AchieveItemModel : ArchiveModel
    {
        private ItemBaseData aData;

        public ItemBaseData TempLate
        {
            get
            {
                // The lookup runs only while aData is null. An id missing from the table is
                // therefore looked up again on each access, and TempLate stays null.
                if (aData == null)
                {
                    AData<ItemBaseData>.Dict.TryGetValue(nArchiveModel, out aData);
                }

                return aData;
            }
        }

        public AchieveItemModel(int nArchiveId)
            : base(nArchiveId)
        {

        }

        public override int GetIconID()
        {
            //item 可能會有多個圖標, 取第一張即可
            if (TempLate != null && TempLate._icon.Length > 0)
                return TempLate._icon[0];
            // When there is no row or the row has no icons, the base value 0 is returned.
            return base.GetIconID();
        }

        public override void OnClickMe()
        {
            if (TempLate != null)
            {
                // Items of type 34 open the pet details window keyed by para4. Every other type
                // opens the item tips window.
                if (TempLate.type != 34)
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.ItemLogic.ItemTipsLogic.OpenWithItemData(TempLate, null,
                        null, false, true, false);
                }
                else
                {
                    RENLABEX.Game.CGameMaster.Instance.MoudlePlay.PetLogic.UIPetDetailsLogic.Open(TempLate.para4, false);
                }
            }
        }

        public override int GetQuality()
        {
            // Without a table row the quality falls back to the base value 0.
            if (TempLate != null)
                return TempLate.quality;
            return base.GetQuality();
        }
    }
}
