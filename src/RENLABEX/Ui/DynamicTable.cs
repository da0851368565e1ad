/*
 * Keeps an ordered list of panels of component type T and grows or shrinks it on demand. Each
 * panel is loaded from one prefab path under a root transform through the logic object, and
 * useLocalData picks which of the logic's two loading calls is used. Resize and the indexer load
 * new panels, and OnLoadedItem resets, initialises and stores each one. RemoveItem releases a
 * panel and hands its GameObject back to the logic.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class DynamicTable<T> where T : BomberUiPanel
    {
        private BomberUiLogicBase logic;
        private string path;
        private Transform root;
        private Action<T> onInit;
        private bool useLocalData;
        private List<T> items = new List<T>();
        public DynamicTable(BomberUiLogicBase logic, string path, Transform root, Action<T> onInit = null, bool useLocalData = false)
        {
            this.logic = logic;
            this.path = path;
            this.root = root;
            this.onInit = onInit;
            this.useLocalData = useLocalData;
        }

        /// <summary>
        /// Reading past the end first grows the table to index + 1 entries; if a load failed and
        /// the list is still too short, null is returned.
        /// </summary>
        public T this[int index]
        {
            get
            {
                //如果不越界则直接返回
                if (index < items.Count)
                {
                    return items[index];
                }
                else
                {
                    Resize(index + 1, false);
                    return index < items.Count ? items[index] : null;
                }
            }
        }

        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Growing loads count - Count panels; the loop bound is fixed at the start, so a failed
        /// load leaves the list shorter than count. Shrinking happens only when removeWhenLess is
        /// true: for Count 5 and count 3, items[4] and then items[3] are released, and
        /// RemoveRange(3, 2) drops them.
        /// </summary>
        public void Resize(int count, bool removeWhenLess = false)
        {
            if (items.Count < count)
            {
                for (int i = items.Count; i < count; i++)
                {
                    var obj = null as GameObject;

                    if (!useLocalData)
                        obj = logic.AddPanelWithPath(path, this.root);
                    else
                        obj = logic.AddPanelWithPathAndLoacalData(path, this.root);

                    OnLoadedItem(obj);
                }
            }
            else if (items.Count > count && removeWhenLess)
            {
                for (int i = items.Count; i > count; i--)
                {
                    RemoveItem(items[i - 1]);
                }
                items.RemoveRange(count, items.Count - count);
            }
        }

        private void OnLoadedItem(GameObject obj)
        {
            if (obj != null)
            {
                var item = obj.GetComponent(typeof(T)) as T;

                if (item != null)
                {
                    // Each loaded panel is placed at the root's origin at unit scale before the
                    // init callback sees it.
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;

                    // An exception from onInit is logged and the item is still added, so one
                    // failed init does not stop the rest of a Resize batch.
                    try
                    {
                        if (this.onInit != null)
                            this.onInit(item);
                    }
                    catch (Exception ee)
                    {

                        LiteCommon.BLog.E(this, "Error: Failed to init DynamicTableItem. path=" + path + "\n" + ee);
                    }

                    this.items.Add(item);
                }
                else
                {
                    // A null is kept so later items keep their indexes; RemoveItem skips
                    // that null entry.
                    this.items.Add(null);
                    LiteCommon.BLog.E(this, "Error: Failed to init DynamicTableItem. path=" + path + "\n, loaded script is Null(" + typeof(T).Name + ")");
                }
            }
            else
            {
                // When loading returned no GameObject, no entry is added, so later panels take
                // lower indexes.
                LiteCommon.BLog.E(this, "Error: Failed to init DynamicTableItem. path=" + path + string.Empty);
            }
        }

        private void RemoveItem(T item)
        {
            if (item == null)
                return;
            item.Release();
            logic.RemovePanel(item.gameObject);
        }

        /// <summary>
        /// Releases every panel in order and then empties the list; the table can be filled again
        /// with Resize.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < items.Count; i++)
            {
                RemoveItem(items[i]);
            }

            items.Clear();
        }
    }
}
