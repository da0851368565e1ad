// Stand-in of the Tencent GME voice SDK: its result codes.
namespace TencentMobileGaming
{
	public static class QAVError
	{
		public const int OK = 0;
		/// <summary>What every room, recording and file call answers here: there is no voice service.</summary>
		internal const int NoService = 1001;
	}
}
