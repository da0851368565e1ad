/*
 * Aim target kind plus one untyped parameter.
 */
namespace RENLABEX.Game
{
public class UIAimConfig
{
    public enum AimType{
        None,
        Monster,
        Player,
        Npc,
        /// <summary>
        /// OtherPlayer has the same value as Player, so code cannot tell them apart.
        /// </summary>
        OtherPlayer = Player,
    }
    public AimType eType{ get;    set;}
    public object aPara{ get;    set;}
}
}
