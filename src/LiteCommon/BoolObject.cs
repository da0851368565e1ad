/*
 * Bool value component whose InverseValue property reports the negation of Value.
 */
namespace LiteCommon
{
    public class BoolObject : AVarObject<bool>
    {
        public bool InverseValue
        {
            get
            {
                return !Value;
            }
        }
    }
}
