// Stand-in of the Tencent GME voice SDK: the room licence buffer, which here holds no signature.
namespace TencentMobileGaming
{
	public static class QAVAuthBuffer
	{
		public static byte[] GenAuthBuffer(int appId, string roomId, string userId, string key)
		{
			return new byte[0];
		}
	}
}
