/*
 * Three states, 0 to 2; the last three names alias the first three.
 */
namespace RENLABEX.Game
{
    public enum AmuletEquipState
    { 
        None,
        CanReceive,
        AlreadyReceive,
        UnReceive = None,
        Receive = CanReceive,
        HasEquip = AlreadyReceive,
    }
}
