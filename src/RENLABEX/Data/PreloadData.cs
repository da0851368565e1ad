// 资源预加载 



using LiteExtra;
using static LiteExtra.ADataAttribute;

namespace RENLABEX.Data
{
    // 资源预加载结构
    [CSVData("preloaddata" , true)]
    public class PreloadData : AData<PreloadData>
    {
        // 预加载标记
        [ParamProperty("preload_level")]
        public int PreloadLevel;

        // 预加载路径
        [ParamProperty("source_path")]
        public string strPath = "";

    }
}
