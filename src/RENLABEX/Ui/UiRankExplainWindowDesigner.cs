/*
 * Builds the reward explanation window once, in Init, from the reward data held by its
 * UiRankExplainWindowLogic. Tiered title rewards from sAwardTitle and tiered item rewards from
 * sAwardItem become label rows in the list table. Four fixed note rows then go into the tips
 * table: refresh timing, distribution, a fixed text and the nText5 text. Each row is a label
 * prefab spawned through the logic and recorded in one list, which Release walks to remove them
 * through the same logic. Row texts come from TxtData templates whose "{0}" and "{1}" placeholders
 * are filled with rank ranges and formatted names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Reward explanation window: reward lines go in the list table, fixed notes on refresh timing
    /// and distribution in the tips table.
    /// </summary>
    public class UiRankExplainWindowDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// Parent for the title and item rows. The tips rows and the close button binding are
        /// nested inside this field's null check, so they are built only when it is assigned.
        /// </summary>
        [SerializeField]
		[Tooltip("奖励说明挂点")]
		UITable m_uiListTable;

        /// <summary>
        /// Parent for the four note rows, which are added in a fixed order after the reward rows.
        /// </summary>
        [SerializeField]
		[Tooltip("刷新说明挂点")]
		UITable m_uiTipsTable;

        /// <summary>
        /// Bound to Close on both the empty-data path and the filled path; it is never bound when
        /// the list table is missing.
        /// </summary>
        [SerializeField]
        [Tooltip("关闭按钮")]
        GameObject m_uiClose;

        /// <summary>
        /// Cast from UiLogic in Init. Every row spawn and every row removal goes through it, as
        /// does closing the window.
        /// </summary>
        UiRankExplainWindowLogic m_Logic;

        /// <summary>
        /// Holds the row component of every spawned label from both tables, in spawn order. Release
        /// iterates it, so anything added here must own a gameObject.
        /// </summary>
        List<UiRankExplainWindowPanle> m_arrRankExplainWindowPanle = new List<UiRankExplainWindowPanle>();

        public override void Init()
        {
            // A direct cast, so Init throws if this designer is attached to any logic other than
            // UiRankExplainWindowLogic.
            m_Logic = (UiRankExplainWindowLogic)UiLogic;
            base.Init();

            // Clearing only drops stale references and destroys nothing, so Release later sees
            // only the rows from this build.
            m_arrRankExplainWindowPanle.Clear();

            // Without reward data the window stays empty; only the close button is bound.
            if (m_Logic.ARankRewardData == null)
            {
                if (m_uiClose != null)
                {
                    UIEventListener.Get(m_uiClose.gameObject).onClick = Close;
                }
                // Returning here skips both tables, which leaves the list empty and makes Release
                // a no-op apart from base.Release.
                return;
            }

            if (m_uiListTable != null)
            {
                // Always true at this point, because the null case already returned above.
                if (m_Logic.ARankRewardData != null)
                {
                    // sAwardTitle format is "maxRank|titleId,titleId;..." with cumulative upper
                    // ranks; empty or "0" means no title rewards.
                    if (m_Logic.ARankRewardData.sAwardTitle != string.Empty && m_Logic.ARankRewardData.sAwardTitle != "0")
                    {
                        // For example, "5|101;20|102,103" splits into "5|101" and "20|102,103"; a
                        // trailing ";" yields no empty segment because empty entries are removed.
                        string[] TitleArr = m_Logic.ARankRewardData.sAwardTitle.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // Holds the previous tier's upper rank. It starts at 0 so the first tier
                        // begins at rank 1.
                        int nBefore = 0;
                        for (int i = 0; i < TitleArr.Length; i++)
                        {
                            // "20|102,103" gives ["20", "102,103"]; a segment with no "|" or with
                            // extra parts fails the length check below.
                            string[] TitleRankNumber = TitleArr[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            // A malformed segment that is not exactly two parts keeps nMaxId 0 and
                            // still adds a row.
                            int nMaxId = 0;
                            string[] TitleReceiveMethod = null;
                            if (TitleRankNumber.Length == 2)
                            {
                                // int.Parse throws a FormatException if the upper rank is not
                                // numeric, which aborts the rest of Init.
                                nMaxId = int.Parse(TitleRankNumber[0]);
                                // "102,103" gives the title ids ["102", "103"].
                                TitleReceiveMethod = TitleRankNumber[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            }

                            // Spawns one label row per tier segment under the list table, whether
                            // or not the segment parsed.
                            GameObject aGameObject = m_Logic.AddPanelWithPath(
                        "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                        m_uiListTable.transform
                        );

                            // localScale is set before the null check, so a failed spawn throws
                            // here.
                            aGameObject.transform.localScale = Vector3.one;

                            if (aGameObject != null)
                            {
                                // The component can be missing from the prefab, in which case the
                                // row exists but never receives text.
                                UiRankExplainWindowPanle aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                // The panel is added even if null, and Release then dereferences
                                // every entry.
                                m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                if (aRankExplainWindowPanle != null)
                                {
                                    // If this template is missing from the text table, the row is
                                    // spawned and recorded but stays blank.
                                    if (AData<TxtData>.Dict.ContainsKey(90094962))
                                    {
                                        string sTxt = AData<TxtData>.Dict[90094962].Txt;

                                        // Tiers run from the previous tier's max plus one: with
                                        // tiers 1, 3, 10 the labels read "1", "2~3", "4~10".
                                        if (nMaxId - nBefore == 1)
                                        {
                                            // Only a tier exactly one rank wide shows a single
                                            // number; wider tiers use "first~last".
                                            sTxt = sTxt.Replace("{0}", nMaxId.ToString());
                                        }
                                        else
                                        {
                                            sTxt = sTxt.Replace("{0}", (nBefore + 1).ToString() + "~" + nMaxId.ToString());
                                        }

                                        // Collects the formatted names of every title in this
                                        // tier, joined with full-width commas.
                                        string sTitleArr = string.Empty;
                                        if (TitleReceiveMethod != null)
                                        {
                                            for (int j = 0; j < TitleReceiveMethod.Length; j++)
                                            {
                                                // A bare id such as "102" gives one part; "102:1"
                                                // gives two and fails the check below.
                                                string[] TitleIdQuantity = TitleReceiveMethod[j].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                                // Title entries carry a bare id; an entry with a ":"
                                                // count does not match and is skipped.
                                                if (TitleIdQuantity != null && TitleIdQuantity.Length == 1)
                                                {
                                                    // Throws on a non-numeric id, just like the tier
                                                    // bound above.
                                                    int nID = int.Parse(TitleIdQuantity[0]);
                                                    TitleData aTitleData = null;

                                                    // Ids absent from the TitleData table leave
                                                    // aTitleData null, and that title is left out of the
                                                    // text.
                                                    AData<TitleData>.Dict.TryGetValue(nID, out aTitleData);
                                                    if (aTitleData != null)
                                                    {
                                                        // title_name holds a numeric text id, so int.Parse
                                                        // throws on non-numeric table data.
                                                        int nNameId = int.Parse(aTitleData.title_name);

                                                        if (AData<TxtData>.Dict.ContainsKey(nNameId))
                                                        {
                                                            TxtData txtdata = AData<TxtData>.Dict[nNameId];
                                                            // The first entry added to the text skips the
                                                            // full-width comma separator.
                                                            if (string.IsNullOrEmpty(sTitleArr))
                                                            {
                                                                // The name is wrapped in the formatting for
                                                                // title_color, with title_color taken as the
                                                                // quality.
                                                                sTitleArr += TxtData.GetItemNameFormatedByQuality(aTitleData.title_color, txtdata.Txt);
                                                            }
                                                            else
                                                            {
                                                                sTitleArr = sTitleArr + "，" + TxtData.GetItemNameFormatedByQuality(aTitleData.title_color, txtdata.Txt);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // When no title resolved, "{1}" is replaced with an empty
                                        // string rather than left in the text.
                                        sTxt = sTxt.Replace("{1}", sTitleArr);

                                        // The row receives the finished text only once both
                                        // placeholders are filled.
                                        aRankExplainWindowPanle.SetData(sTxt);
                                    }
                                }
                            }
                            // Updated even when the row text is not set, keeping later tier ranges
                            // continuous.
                            nBefore = nMaxId;
                        }
                    }
                }
                if (m_uiListTable != null)
                {
                    if (m_Logic.ARankRewardData != null)
                    {
                        // sAwardItem uses the same tier layout, but each entry is "itemId:count",
                        // shown as "name X count".
                        if (m_Logic.ARankRewardData.sAwardItem != string.Empty && m_Logic.ARankRewardData.sAwardItem != "0")
                        {
                            // Same tier layout as the titles, for example
                            // "3|2001:5,2002:1;10|2001:2" for ranks 1~3 and 4~10.
                            string[] ItemArr = m_Logic.ARankRewardData.sAwardItem.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                            // Item tiers restart from rank 1 independently of the title tiers
                            // above.
                            int nBefore = 0;
                            for (int i = 0; i < ItemArr.Length; i++)
                            {
                                // "3|2001:5,2002:1" gives ["3", "2001:5,2002:1"].
                                string[] ItemRankNumber = ItemArr[i].Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                int nMaxId = 0;
                                string[] ItemReceiveMethod = null;
                                if (ItemRankNumber.Length == 2)
                                {
                                    // A non-numeric upper rank throws here as well.
                                    nMaxId = int.Parse(ItemRankNumber[0]);
                                    // "2001:5,2002:1" gives the entries ["2001:5", "2002:1"].
                                    ItemReceiveMethod = ItemRankNumber[1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                }

                                GameObject aGameObject = m_Logic.AddPanelWithPath(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                                m_uiListTable.transform
                                );
                                // Item rows go into the same list table after all title rows, so
                                // the table shows titles first.
                                aGameObject.transform.localScale = Vector3.one;

                                if (aGameObject != null)
                                {
                                    UiRankExplainWindowPanle aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                    m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                    if (aRankExplainWindowPanle != null)
                                    {
                                        // Item rows use their own template, with the same "{0}"
                                        // range and "{1}" list placeholders as title rows.
                                        if (AData<TxtData>.Dict.ContainsKey(90096433))
                                        {
                                            string sTxt = AData<TxtData>.Dict[90096433].Txt;

                                            // The same range rule as for titles: a width of one
                                            // shows a single rank, anything else "first~last".
                                            if (nMaxId - nBefore == 1)
                                            {
                                                sTxt = sTxt.Replace("{0}", nMaxId.ToString());
                                            }
                                            else
                                            {
                                                sTxt = sTxt.Replace("{0}", (nBefore + 1).ToString() + "~" + nMaxId.ToString());
                                            }

                                            // Collects "name X count" for each resolved item,
                                            // joined with full-width commas.
                                            string sItemArr = string.Empty;

                                            if (ItemReceiveMethod != null)
                                            {
                                                for (int j = 0; j < ItemReceiveMethod.Length; j++)
                                                {
                                                    // "2001:5" gives ["2001", "5"]; an entry without a
                                                    // count has one part and is skipped.
                                                    string[] TitleIdQuantity = ItemReceiveMethod[j].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                                                    if (TitleIdQuantity != null && TitleIdQuantity.Length == 2)
                                                    {
                                                        // Only the id is parsed; the count stays a string.
                                                        int nID = int.Parse(TitleIdQuantity[0]);
                                                        ItemBaseData aItemBaseData = null;

                                                        // Ids missing from ItemBaseData are skipped, and
                                                        // they add no separator.
                                                        AData<ItemBaseData>.Dict.TryGetValue(nID, out aItemBaseData);

                                                        if (aItemBaseData != null)
                                                        {
                                                            if (string.IsNullOrEmpty(sItemArr))
                                                            {
                                                                // For id 2001 with count "5", this appends the
                                                                // quality-formatted item name, then "X5"; the count
                                                                // text is copied as written.
                                                                sItemArr = sItemArr + TxtData.GetItemNameFormatedByQuality(aItemBaseData.quality, aItemBaseData.name) + "X" + TitleIdQuantity[1];
                                                            }
                                                            else
                                                            {
                                                                sItemArr = sItemArr + "，" + TxtData.GetItemNameFormatedByQuality(aItemBaseData.quality, aItemBaseData.name) + "X" + TitleIdQuantity[1];
                                                            }
                                                        }
                                                    }
                                                }
                                            }

                                            // An empty item list leaves "{1}" replaced with
                                            // nothing.
                                            sTxt = sTxt.Replace("{1}", sItemArr);
                                            aRankExplainWindowPanle.SetData(sTxt);
                                        }
                                    }
                                }
                                // Keeps the item tiers contiguous, so the next tier starts at this
                                // tier's upper rank plus one.
                                nBefore = nMaxId;
                            }
                        }
                        // Reposition only after every row is added so the table lays out its final
                        // contents.
                        m_uiListTable.Reposition();
                        // The note rows are built only when both reward data and the list table
                        // are present, because of the enclosing checks.
                        if (m_uiTipsTable != null)
                        {
                            // These two locals are reused for all four note rows and reset to null
                            // between spawns.
                            GameObject aGameObject = null;
                            UiRankExplainWindowPanle aRankExplainWindowPanle = null;


                            // First note row: refresh timing.
                            aGameObject = m_Logic.AddPanelWithPath(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                            m_uiTipsTable.transform
                            );
                            aGameObject.transform.localScale = Vector3.one;



                            if (aGameObject != null)
                            {
                                aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                if (aRankExplainWindowPanle != null)
                                {
                                    // nRefresh 0 uses a fixed text; otherwise the value fills {0}
                                    // of the refresh template.
                                    if (m_Logic.ARankRewardData.nRefresh == 0)
                                    {
                                        // A refresh value of 0 has its own fixed text, looked up
                                        // through CTools rather than the template.
                                        aRankExplainWindowPanle.SetData(CTools.GetTextByStrID(90161371));
                                    }
                                    else
                                    {
                                        if (AData<TxtData>.Dict.ContainsKey(90094963))
                                        {
                                            string sTxt = AData<TxtData>.Dict[90094963].Txt;
                                            // For example, nRefresh 3 replaces "{0}" with "3".
                                            aRankExplainWindowPanle.SetData(sTxt.Replace("{0}", m_Logic.ARankRewardData.nRefresh.ToString()));
                                        }
                                    }
                                }
                            }


                            aGameObject = null;
                            aRankExplainWindowPanle = null;

                            // Second note row: how the rewards are distributed, driven by
                            // nProvide.
                            aGameObject = m_Logic.AddPanelWithPath(
                         "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                         m_uiTipsTable.transform
                         );
                            aGameObject.transform.localScale = Vector3.one;
                            if (aGameObject != null)
                            {
                                aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                if (aRankExplainWindowPanle != null)
                                {
                                    // When nProvide resolves to a text it is shown directly;
                                    // otherwise 1 and 7 pick a template fill, and other values
                                    // leave the row blank.
                                    if (!string.IsNullOrEmpty(CTools.GetTextByStrID(m_Logic.ARankRewardData.nProvide)))
                                    {
                                        // The text id is looked up a second time here, which gives
                                        // the same text as the check above.
                                        aRankExplainWindowPanle.SetData(CTools.GetTextByStrID(m_Logic.ARankRewardData.nProvide));
                                    }
                                    else if (AData<TxtData>.Dict.ContainsKey(90094964))
                                    {
                                        string sTxt = AData<TxtData>.Dict[90094964].Txt;
                                        // The 1 and 7 branches are separate ifs on the same value,
                                        // so at most one of them matches.
                                        if (m_Logic.ARankRewardData.nProvide == 1)
                                        {
                                            if (AData<TxtData>.Dict.ContainsKey(90094968))
                                            {
                                                aRankExplainWindowPanle.SetData(sTxt.Replace("{0}", AData<TxtData>.Dict[90094968].Txt));
                                            }
                                        }
                                        if (m_Logic.ARankRewardData.nProvide == 7)
                                        {
                                            if (AData<TxtData>.Dict.ContainsKey(90094967))
                                            {
                                                aRankExplainWindowPanle.SetData(sTxt.Replace("{0}", AData<TxtData>.Dict[90094967].Txt));
                                            }
                                        }
                                    }
                                }
                            }

                            aGameObject = null;
                            aRankExplainWindowPanle = null;

                            // Third note row: a fixed template text with no placeholders filled.
                            aGameObject = m_Logic.AddPanelWithPath(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                                m_uiTipsTable.transform
                                );
                            aGameObject.transform.localScale = Vector3.one;
                            if (aGameObject != null)
                            {
                                aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                if (aRankExplainWindowPanle != null)
                                {
                                    if (AData<TxtData>.Dict.ContainsKey(90094966))
                                    {
                                        string sTxt = AData<TxtData>.Dict[90094966].Txt;

                                        aRankExplainWindowPanle.SetData(sTxt);
                                    }
                                }
                            }

                            aGameObject = null;
                            aRankExplainWindowPanle = null;

                            // Fourth note row: a text chosen per reward entry through its nText5
                            // id.
                            aGameObject = m_Logic.AddPanelWithPath(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_CommonRankListWindow/RankExplainWindow_label.prefab",
                                m_uiTipsTable.transform
                                );
                            aGameObject.transform.localScale = Vector3.one;
                            if (aGameObject != null)
                            {
                                aRankExplainWindowPanle = aGameObject.GetComponent<UiRankExplainWindowPanle>();
                                m_arrRankExplainWindowPanle.Add(aRankExplainWindowPanle);
                                if (aRankExplainWindowPanle != null)
                                {
                                    // nText5 is a text id taken from reward data; missing ids
                                    // leave the row blank.
                                    if (AData<TxtData>.Dict.ContainsKey(m_Logic.ARankRewardData.nText5))
                                    {
                                        string sTxt = AData<TxtData>.Dict[m_Logic.ARankRewardData.nText5].Txt;

                                        aRankExplainWindowPanle.SetData(sTxt);
                                    }
                                }
                            }
                            // Runs once after all four note rows exist, so the tips table lays out
                            // its final contents.
                            m_uiTipsTable.Reposition();
                        }
                    }

                    if (m_uiClose != null)
                    {
                        UIEventListener.Get(m_uiClose.gameObject).onClick = Close;
                    }
                }
            }
        }


        /// <summary>
        /// Click handler for the close button; the window is closed through the logic rather than
        /// here.
        /// </summary>
        void Close(GameObject go)
        {
            m_Logic.Close();
        }
        /// <summary>
        /// Removes every recorded row through the logic, then calls base.Release; rows are never
        /// removed if Init returned early, since none were recorded.
        /// </summary>
        public override void Release()
        {
            // Tips and reward rows share this one list, so one loop removes all of them.
            for (int i = 0; i < m_arrRankExplainWindowPanle.Count; i++)
            {
                m_Logic.RemovePanel(m_arrRankExplainWindowPanle[i].gameObject);
            }
            base.Release();
        }
    }
}
