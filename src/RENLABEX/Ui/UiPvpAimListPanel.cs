/*
 * One row of the target list. SetItem binds a target and shows its name and career icon, or hides
 * the row when there is no target. Each frame, Update recomputes the whole-number distance to the
 * player and the HP fraction, and writes the label or bar only when the value has changed since it
 * was last shown. Distance texts are cached per whole distance, so each one is formatted only
 * once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;

namespace RENLABEX.Ui
{
    [BomberUiPanelEditor()]
    public class UiPvpAimListPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("红色血条")]
        private UIProgressBar healthWarningBar;

        [SerializeField]
        [Tooltip("距离文本")]
        private UILabel distanceLabel;

        [SerializeField]
        [Tooltip("名称文本")]
        private UILabel nameLabel;

        [SerializeField]
        [Tooltip("职业图标")]
        private UISprite occuIcon;

        [SerializeField]
        [Tooltip("选中特效的挂载点")]
        private Transform selectTrs;

        public System.Action<AimListItem> OnClickEvt;
        public float itemValue; // 只有显示的时候才去更新这个数值

        private AimListItem item;
        /// <summary>
        /// Text for distances at or beyond select_distance, loaded on first use and then reused.
        /// </summary>
        private string distanceOutRange;

        private int cacheDistance = -1; // the distance in cache
        private float cacheHpPercent = -1; // the showed hp % in cache

        // for speed up
        private Dictionary<int, string> distanceCacheStr = new Dictionary<int, string>();

        /// <summary>
        /// A null item, or an item without a sprite, hides the row. itemValue is read from GetValue
        /// only once, here.
        /// </summary>
        public void SetItem(AimListItem item)
        {      
            if(item != null && item.sprite != null)
            {
                this.gameObject.SetActive(true);
                this.item = item;
                this.itemValue = item.GetValue();

                if(nameLabel!=null) nameLabel.text = item.sprite.Name;

                if(occuIcon != null)
                {
                    // The icon is shown only for player sprites that have role data; otherwise it
                    // is hidden.
                    CPlayerSpriteBase spriteT = item.sprite as CPlayerSpriteBase;
                    if(spriteT!=null && spriteT.DataRoleBase != null)
                    {
                        occuIcon.gameObject.SetActive(true);
                        this.SetIcon(occuIcon, GetOccuIconId(spriteT.DataRoleBase.career));
                    }
                    else
                    {
                        occuIcon.gameObject.SetActive(false);
                    }
                }
                return;
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        // 获取身份所对应的图标
        public int GetOccuIconId(int careerId)
        {
            // Careers 1, 2 and 3 map to their icon ids; 4 and every other value return 0.
            switch (careerId)
            {
                case 1:
                    return 91203248;
                case 2:
                    return 91203250;
                case 3:
                    return 91203249;
                case 4:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Drops the bound item and click handler, and resets both caches to -1 so the next bound
        /// target writes its label and bar on the first frame.
        /// </summary>
        public override void Release()
        {
            item = null;
            OnClickEvt = null;
            cacheDistance = -1;
            cacheHpPercent = -1;
            base.Release();
        }

        /// <summary>
        /// Falls back to the row's own transform when no hook is assigned.
        /// </summary>
        public Transform GetSelectHook()
        {
            if(selectTrs != null) return selectTrs;
            return this.transform;
        }

        [BomberUiMethodEditor()]
        private void OnClickItem()
        {
            if(OnClickEvt!=null) OnClickEvt.Invoke(this.item);
        }

        /// <summary>
        /// Does nothing unless the row has a distance label and a bound target with a sprite.
        /// </summary>
        private void Update()
        {
            if (distanceLabel != null && item != null && item.sprite != null)
            {
                if(CGameMaster.Instance.MoudlePlay.World!=null && CGameMaster.Instance.MoudlePlay.World.Self!=null)
                {
                    // The cast truncates, so 12.8 units shows as 12. The distance is updated only
                    // while the world and the player exist.
                    int nDistance = (int)( Vector3.Distance(item.sprite.Position, CGameMaster.Instance.MoudlePlay.World.Self.Position) );
                    // A distance is never negative, so the initial -1 forces the first write.
                    if(cacheDistance != nDistance)
                    {
                        string strD;
                        if (nDistance < GameConfigData.Get().select_distance)
                        {
                            // Each whole distance below the limit is formatted once and stored.
                            if(!distanceCacheStr.TryGetValue(nDistance, out strD))
                            {
                                strD = CTools.GetTextByStrID(90098124, nDistance);
                                distanceCacheStr.Add(nDistance, strD);
                            }
                        }
                        else
                        {
                            if(distanceOutRange == null) distanceOutRange = CTools.GetTextByStrID(90098131);
                            strD = distanceOutRange;
                        }
                        distanceLabel.text = strD;
                        cacheDistance = nDistance;
                    }
                }

                // 更改血条
                float curHpPercent = item.sprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.HpCur] / item.sprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.hpMax];
                // The bar is shown and set only when the fraction has changed.
                if(curHpPercent != cacheHpPercent)
                {
                    if (healthWarningBar != null)
                    {
                        healthWarningBar.gameObject.SetActive(true);
                        healthWarningBar.value = curHpPercent;
                    }
                    cacheHpPercent = curHpPercent;
                }
            }
        }       
    }
}
