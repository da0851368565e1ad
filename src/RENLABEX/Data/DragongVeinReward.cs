/*
 * Plain holder for one reward entry: an id and a count.
 */
namespace RENLABEX.Data
{
    public class DragongVeinReward
    {
        public int id;
        public int count;
    }
}
