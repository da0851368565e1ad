// Stand-in of the BloomPro camera effect: blank, it keeps its parameters and draws nothing.
using UnityEngine;

public class BloomPro : MonoBehaviour
{
	public class Parameters
	{
		public float BloomThreshold;
		public float BloomIntensity;
		public float BloomSoftness;
	}

	public Parameters BloomParams = new Parameters();

	/// <summary>Applies changed parameters; with nothing drawn there is nothing to apply.</summary>
	public void OnValidate()
	{
	}
}
