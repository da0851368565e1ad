/*
 * Component holding a single int through the generic value holder.
 */
namespace LiteCommon
{
    public class IntegerObject : AVarObject<int>
    {
    }
}
