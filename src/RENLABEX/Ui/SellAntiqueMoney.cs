/*
 * Serializable holder for three inspector-assigned references that make up one coin display: a
 * root transform, an icon sprite and a count label, with no behaviour of its own.
 */
using System;
using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// UI数据设置
    /// </summary>
    [Serializable]
    public class SellAntiqueMoney
    {
        [SerializeField]
        [Tooltip("钱币root")]
        public Transform m_traAddCoinRoot = null;

        [SerializeField]
        [Tooltip("钱币icon")]
        public RenlabexUISprite m_uiSpriteCoinIcon = null;

        [SerializeField]
        [Tooltip("钱币num")]
        public UILabel m_uiLabelCoinNum = null;
    }
}
