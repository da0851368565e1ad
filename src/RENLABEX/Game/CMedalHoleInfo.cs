using RENLABEX.Data;

namespace RENLABEX.Game
{
    //勋章孔位数据
    public class CMedalHoleInfo
    {
        //勋章数据
        public CMedalInfo mMedal = null;
        //勋章孔位状态
        public EMedaHoleState mHoleState = EMedaHoleState.ELOCK;
        //已解锁时是否显示小红点
        public bool bShowRedPoint = false;
    }

}
