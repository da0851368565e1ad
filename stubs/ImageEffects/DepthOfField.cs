// Stand-in of the Standard Assets image effect DepthOfField: a blank camera effect.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class DepthOfField : MonoBehaviour
	{
	}
}
