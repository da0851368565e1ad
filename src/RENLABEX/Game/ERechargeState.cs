/*
 * Values are set explicitly and are distinct: None is 0, FirstRecharge 1, SecondRecharge 2.
 */
namespace RENLABEX.Game    
{
    public enum ERechargeState    
    {
        None = 0,

        FirstRecharge =1,//首充

        SecondRecharge =2//二充
    }
}
