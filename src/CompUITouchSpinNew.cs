/*
 * Declares an empty subclass of UITouchSpinNew that adds no members of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using RENLABEX.Engine;
using LiteCommon;
using RENLABEX.Ui;

public class CompUITouchSpinNew : UITouchSpinNew
{
}
