/*
 * Declares two abstract predicates; subclasses return true or false to decide whether an item cell
 * or an item base-info record passes.
 */
namespace RENLABEX.Game
{ 
    /// <summary>
    /// 道具过滤器
    /// </summary>
    public abstract class CItemFilter
    {
        /// <summary>
        /// 过滤器实际处理
        /// </summary>
        public abstract bool Filter(CItemBaseCell aItemBaseInfo);
    }

    public abstract class CItemBaseInfoFilter
    {
        public abstract bool Filter(CItemBaseInfo aItemBaseInfo);
    }
}
