/*
 * Normal and drawing take 1 and 2 implicitly; ReformMountType_BluePrint equals drawing.
 */
namespace RENLABEX.Game
{
    public enum EReformMountType
    {
        None = 0,
        Normal,
        drawing, // 图纸
        ReformMountType_BluePrint = drawing,
    }
}
