/*
 * Maps a grade row's effect id and turns it into a source path each time grade_effect is read.
 */
using LiteExtra;

namespace RENLABEX.Data
{
	[CSVDataAttribute("adventure_grade")]
	public class AdventureGradeData : AData<AdventureGradeData>
	{
		[ADataAttribute.ParamProperty("grade_effect")]
		public int grade_effect_id;
		
		public string grade_effect {
			get {
				return SourceData.GetSourcePath(grade_effect_id);
			}
		}
	}
}
