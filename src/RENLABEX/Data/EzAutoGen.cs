/*
 * Two plain template records each hold a string value bound by TemplatePropertyAttribute, and
 * DescConvert also carries an integer flag.
 */
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
    public class MutiLanguageData
    {
        [TemplatePropertyAttribute("value")]
        public string value = "";
    }

    public class DescConvert
    {
        [TemplatePropertyAttribute("flag")]
        public int flag;

        [TemplatePropertyAttribute("value")]
        public string value = "";
    }
}
