/*
 * Logic module whose Create and Release only defer to CLogicBase and add nothing.
 */
namespace RENLABEX.Game
{
    public class CLogicTalent:CLogicBase
    {
        public override void Create()
        {
            base.Create();
        }
        public override void Release()
        {
            base.Release();
        }
    }
}
