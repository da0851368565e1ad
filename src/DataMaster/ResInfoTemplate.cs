/*
 * Maps "sub_package" child elements to an array of package entries, each read from "min_id",
 * "max_sn" and "name" elements.
 */
namespace DataMaster
{
    public class ResInfoTemplate
    {
        [TemplateProperty("sub_package")]
        public SubCltObjPackageInfo[] arrPackageInfo = null;
    }

    public class SubCltObjPackageInfo
    {
        [TemplateProperty("min_id")]
        public int nMinSN = 0;

        [TemplateProperty("max_sn")]
        public int nMaxSn = 0;

        [TemplateProperty("name")]
        public string strName = "";
    }
}
