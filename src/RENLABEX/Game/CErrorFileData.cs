/*
 * Plain data holder pairing a file name with a version string.
 */
using RENLABEX;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
	public class CErrorFileData
	{
		public string strFileName = "";
		public string strVersion = "";
	}
}
