/*
 * Template record holding five MathValueData values for a skill area (radius, angle, width, length
 * and backLine), each parsed lazily by MathValueData.
 */
using LiteExtra;
using LiteCommon;
using DataMaster;

namespace RENLABEX.Data
{
    public class SkillAreaInfo
    {
        [TemplatePropertyAttribute("radius")]
        public MathValueData radius;

        [TemplatePropertyAttribute("angle")]
        public MathValueData angle;

        [TemplatePropertyAttribute("width")]
        public MathValueData width;

        [TemplatePropertyAttribute("length")]
        public MathValueData length;

        [TemplatePropertyAttribute("backLine")]
        public MathValueData backLine;
    }
}
