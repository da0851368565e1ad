// Stand-in of the Standard Assets image effect Bloom: a blank camera effect that keeps its settings.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Bloom : MonoBehaviour
	{
		public float bloomIntensity;
		public float bloomThreshold;
	}
}
