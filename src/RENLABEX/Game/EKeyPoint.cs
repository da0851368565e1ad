/*
 * Codes fall in two blocks, 50 to 61 and then 10000000 to 10000007 from ChangeMapSuccess on; None
 * is 0.
 */
namespace RENLABEX.Game
{
    public enum EKeyPoint
    {
        None = 0,

        LoginSuc = 50,//登陆成功
        PlayCG = 51,//播放cg
        CreateRole = 52,//创建角色
        SelectJob = 53,//选择职业和性别
        ClickNext = 54,//点击下一步
        ChangeCloth = 55,//改变衣服
        ChangeColor1 = 56,//改变颜色1
        ChangeColor2 = 57,//改变颜色2
        ChangeWeapon = 58,//改变武器
        ChangeName = 59,//改变名字
        ClickStartGame = 60,//点击开始游戏

        ChangeSettingFastest = 61,//改变设置成最快

        ChangeMapSuccess = 10000000,//切换地图成功
        Info56 = 10000001,
        Info57 = 10000002,
        Info58 = 10000003,
        /// <summary>
        /// The Info names do not follow their values: Info55 is 10000004, after Info58, while
        /// Info56 is 10000001.
        /// </summary>
        Info55 = 10000004,
        Info59 = 10000005,
        Info60 = 10000006,
        RoleId_Submit = 10000007,
    }
}
