/*
 * Pairs a before and an after CPetPropertyManage, given to the constructor; the before/after
 * integer pairs for fight, grow-up and skill level stay zero until callers set them.
 */
namespace RENLABEX.Game {
    public class CComparePetProperty {
        public CPetPropertyManage aAgoProperty;
        public CPetPropertyManage aLaterProperty;
        public int nAgoFight;
        public int nLaterFight;
        public int nAgoGrowUp;
        public int nLaterGrowUp;
        public int nAgoSkillLevel;
        public int nLaterSkillLevel;

        public CComparePetProperty(CPetPropertyManage _aAgoProperty, CPetPropertyManage _LaterProperty)
        {
            aAgoProperty = _aAgoProperty;
            aLaterProperty = _LaterProperty;
        }
    }
}
