/*
 * Declares two enums: push-function ids, which are explicit numbers near 94001000, and iOS call
 * kinds numbered 1 to 9; neither has a 0 member, so a default value matches no name.
 */
namespace RENLABEX.SDK
{
    public enum EPushFunctionId
    {
        YaoSaiZhanChang = 94001001, // 遥塞战场
        LongMenChaHui = 94001002, // 龙门擂会
    }
    public enum E_iOS_FuncType
    {
        Init = 1,                   // 初始化
        Login = 2,                  // 登录
        Logout = 3,                 // 登出
        Pay = 4,                    // 支付
        RoleInfo = 5,               // 上传角色信息
        ChangeAcount = 6,           // 切换账号
        OpenUserCenter = 7,         // 打开用户中心
        OpenUrl = 8,                // 打开帮助页,会员中心,客服,订阅账号中心,账号绑定,网页注销,official帮助中心
        AppsFlyerEvent = 9,         // AppsFlyer事件日志
    }
}
