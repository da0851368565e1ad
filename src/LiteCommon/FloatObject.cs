/*
 * Component holding a single float through the generic value holder.
 */
namespace LiteCommon
{
    public class FloatObject : AVarObject<float>
    {
    }
}
