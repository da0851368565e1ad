/*
 * Contract for adding and removing items, with each call returning a bool result.
 */
namespace LiteCommon
{
    public interface IManager<TSelf, TItem>
    {
        bool Register(TItem InItem);

        bool Unregister(TItem InItem);
    }
}
