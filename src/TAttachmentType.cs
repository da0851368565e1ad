/// <summary>
/// Mount points grouped by tens for each body region. LeftCalf (40) and RightCalf (41) share values
/// with RightHandEffect2 and LeftUpperArm, so switching on these values or using them as dictionary
/// keys cannot tell those pairs apart.
/// </summary>
public enum TAttachmentType
{
    None = 0,           //无
    HeadCommon = 10,     //通用父节点
    Head = 11,           //头            //Head
    HUD = 12,            //抬头显示挂点

    ChestWing = 20,      //翅膀
    Chest = 21,          //胸            //Spine/Spine1/Spine2
    ChestBubble = 22,    //泡泡可能会使用的挂点

    LeftHandWeapon = 30, //左手武器
    RightHandWeapon = 31,//右手武器
    RightHandWeapon2 = 32,//对应左手武器的右手武器  当右手武器的特效节点
    LeftForearm = 33,    //左手前臂      //LeftHand/LeftForeArm
    RightForearm = 34,   //右手前臂 
    LeftHand = 35,       //左手          //LeftHand/LeftHandEquip
    RightHand = 36,      //右手
    LeftHandEffect = 37, //左手特效  
    LeftHandEffect2 = 38, //主角往怪物冲机时的左手特效
    RightHandEffect = 39, //右手特效
    RightHandEffect2 = 40,//右手特效2  主角往怪物冲机时的右手特效
    LeftUpperArm = 41, //左上臂
    RightUpperArm = 42,  //右上臂
    /// <summary>
    /// These duplicate the values 40 and 41 used above.
    /// </summary>
    LeftCalf = 40, //左小腿
    RightCalf = 41,  //右小腿
    Feet = 50,   //脚

    Hair = 51, //法宝挂点


    Mount = 100,          //坐骑底盘   替换机关节点

    /// <summary>
    /// Points that aren't on the body sit at 1000 and above: the minimap, the vehicle crew from
    /// 2000, and the scooter at 3001.
    /// </summary>
    LittleMap = 1000, //小地图上特效创建挂点
    Driver_Man = 2000,  //男驾驶员     //翻斗车的男乘客节点
    Driver_Woman = 2001, //女驾驶员    //翻斗车的女乘客节点
    FireMan =2002,     //消防员          //消防车上的消防员节点
    Passenger_One = 2003,  //第1个乘客    //甘蔗车上的乘客的节点
    Passenger_Two = 2004,  //第2个乘客
    Passenger_Three = 2005,  //第3个乘客
    Passenger_Four = 2006,  //第4个乘客

    SlideMount = 3001,      //滑板车的挂点
    HeadBack = 3002,
    Hand_Right = 3003,
    Hand_Left = 3004,
    BackRide = 3005,
    ChestRideBack = 3006,
    Top = 3007,
    TAT_OVERHEAD_HP = 3008,
    AT_HeadInfo = 3009,
    AT_Chest = 3010,
    AT_Foot = 3011,
    PlayerOnMount = 3012,
    TAM_SOLO = 3013,
    Foot = 3014,
    const_mount_0 = 3015,
    ATTACHMENT_DRIVE = 3016,
    TAT_RIDER = 3017,
    TAT_sitpose = 3018,
    TAttachmentType_WING_ATTACHMENT = 3019,
    GoBeAscribe = 3020,
}
