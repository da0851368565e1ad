/*
 * Component holding a single string through the generic value holder.
 */
namespace LiteCommon
{
    public class StringObject : AVarObject<string>
    {
    }
}
