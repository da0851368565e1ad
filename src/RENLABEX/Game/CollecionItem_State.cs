namespace RENLABEX.Game
{
    /// <summary>
    /// Implicit numbering from 0; the _None variants mark the state allowed but with no item
    /// present.
    /// </summary>
    public enum CollecionItem_State
    {
        None,
        CanCollect_None, //可以收集 但是没有物品  物品id不存在
        CanCollect, //可以收集
        Collect_One, //收集了但是玩家没有激活属性
        CanDevour_None, //可以吞噬但是 没有被吞噬的物品
        CanDevour, //可以吞噬
        FullLevel, //满级
    }
}
