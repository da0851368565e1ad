namespace RENLABEX.Game
{

    /// <summary>
    ///  乘客信息
    /// </summary>
    public class CCarPassengerInfo
    {

        /// <summary>
        /// 角色id
        /// </summary>
        public int roleId = 0;

        /// <summary>
        /// 位置id
        /// </summary>
        public int seatId = 0;

        /// <summary>
        /// 是否上车
        /// </summary>
        public bool isUpCar = false;
    }
}
