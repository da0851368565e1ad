// Stand-in of the Tencent GME voice SDK: the kinds of voice room.
namespace TencentMobileGaming
{
	public enum ITMGRoomType
	{
		ITMG_ROOM_TYPE_FLUENCY = 1,
	}
}
