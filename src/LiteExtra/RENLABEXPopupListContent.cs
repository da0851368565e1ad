/*
 * Drives one cell of the popup list: it gathers the labels that the cell's UIToggledObjects
 * switches on or off, writes the same text to all of them, and sets a UIToggle to mark the
 * selected item. The popup list obtains or adds this component on each new cell through Get and
 * calls SetLabels every time the list is shown.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LiteExtra
{
    public class RENLABEXPopupListContent : MonoBehaviour
    {
        [SerializeField]
        List<UILabel> m_arrLabelList;
        [SerializeField]
        UIToggle m_aAimToggle;
        [SerializeField]
        bool m_bAutoSearch = true;

        #region StartAndEnd

        void Awake()
        {
            if (m_bAutoSearch)
            {
                SearchLabels();
            } 
        }

        #endregion
 
        /// <summary>
        /// Does nothing if labels were serialized. Otherwise it collects only labels on the objects
        /// in the activate and deactivate lists, so the selected and unselected variants both
        /// receive the text.
        /// </summary>
        void SearchLabels()
        {
            if (m_arrLabelList != null && m_arrLabelList.Count > 0)
                return;
            m_arrLabelList = new List<UILabel>();

            UIToggledObjects aToggleObjects = GetComponent<UIToggledObjects>();
            UILabel aLabel = null;
            if (aToggleObjects)
            {
                if (aToggleObjects.activate != null)
                {
                    for (int i = 0; i < aToggleObjects.activate.Count; i++)
                    {
                        if (aToggleObjects.activate[i] != null)
                        {
                            aLabel = aToggleObjects.activate[i].GetComponent<UILabel>();
                            if (aLabel != null)
                            {
                                m_arrLabelList.Add(aLabel);
                                aLabel = null;
                            }
                        }
                    }
                }

                if (aToggleObjects.deactivate != null)
                {
                    for (int i = 0; i < aToggleObjects.deactivate.Count; i++)
                    {
                        if (aToggleObjects.deactivate[i] != null)
                        {
                            aLabel = aToggleObjects.deactivate[i].GetComponent<UILabel>();
                            if (aLabel != null)
                            {
                                m_arrLabelList.Add(aLabel);
                                aLabel = null;
                            }
                        }
                    }
                }
            }
        }

        public void SetLabels(string strContent, bool bChoose)
        {
            if (m_arrLabelList != null)
            {
                for (int i = 0; i < m_arrLabelList.Count; i++)
                {
                    if (m_arrLabelList[i] != null)
                    {
                        m_arrLabelList[i].text = strContent;
                    }
                }
            }
            if (AimToggle)
            {
                // Turning optionCanBeNone on lets Set(false) switch off a toggle whose group would
                // otherwise keep one option on; it is turned back off right after.
                AimToggle.optionCanBeNone = true;
                AimToggle.Set(bChoose);
                AimToggle.optionCanBeNone = false;
            }
        }

        public UIToggle AimToggle
        {
            get
            {
                // Falls back to a UIToggle on the same object when none is serialized, and caches
                // it.
                if (!m_aAimToggle)
                {
                    m_aAimToggle = GetComponent<UIToggle>();
                }
                return m_aAimToggle;
            }

        }

        /// <summary>
        /// Returns null for a missing object and the existing component when there is one, so
        /// repeated calls do not add duplicates.
        /// </summary>
        public static RENLABEXPopupListContent Get(GameObject go)
        {
            if (!go)
                return null;

            RENLABEXPopupListContent aContent = go.GetComponent<RENLABEXPopupListContent>();

            if (aContent)
                return aContent;

            return go.AddComponent<RENLABEXPopupListContent>();
        }
    }
}
