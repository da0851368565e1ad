// Stand-in of NGUI's UISlider: a progress bar the player can drag.
using UnityEngine;

public class UISlider : UIProgressBar
{
	/// <summary>The knob that marks the value.</summary>
	public Transform thumb;

	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
