/*
 * Pairs an A* node object with a usage flag and target point.
 */
namespace RENLABEX.Game
{
	public class CRoalNode
	{
		public AStarNodeObject aNodeObject;

		public bool bUsingObject;

		public UnityEngine.Vector3 v3Aim = UnityEngine.Vector3.zero;
	}
}
