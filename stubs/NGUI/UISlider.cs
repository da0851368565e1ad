// Stand-in of NGUI's UISlider: a progress bar the player can drag.
public class UISlider : UIProgressBar
{
	public float sliderValue
	{
		get { return value; }
		set { this.value = value; }
	}
}
