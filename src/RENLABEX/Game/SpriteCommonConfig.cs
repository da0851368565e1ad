/*
 * Holds a sprite's aim-display flag and its aim configuration.
 */
namespace RENLABEX.Game
{
public class SpriteCommonConfig   {
    public bool bAimShow { get; set; }
    public UIAimConfig aAimConfig { get; set; }
}
}
