/*
 * Opens a help window from a caller-supplied prefab path, adding it as a resource before
 * base.Open.
 */
namespace RENLABEX.Ui
{
    /// <summary>
    /// 按路径打开的帮助说明界面
    /// </summary>
    public class UiCommenHelpDescLogic : BomberUiLogicBase
    {
        public UiCommenHelpDescLogic()
        {
        }

        public void Open(string strDescPath)
        {
            AddNeedResources(strDescPath, TUiResourceType.EUi);
            base.Open();
        }
    }
}
