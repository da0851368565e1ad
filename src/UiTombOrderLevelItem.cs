/*
 * Extends the common small item panel with a special-item effect and a claimed-state object.
 */
using RENLABEX.Game;
using RENLABEX.Ui;
using UnityEngine;

/// <summary>
/// 普通物品
/// </summary>
public class UiTombOrderLevelItem : UiCommonSmallItemPanel
{

    [SerializeField]
    [Tooltip("特殊物品特效")]
    public UiEffectLoadPanel special;

    [SerializeField]
    [Tooltip("已领取")]
    public GameObject yiLingQu;

}
