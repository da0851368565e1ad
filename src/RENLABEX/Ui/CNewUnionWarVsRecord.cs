/*
 * Stores one union's summed kill, assist and point totals for the rank screen; SetUp overwrites
 * all three at once, and the values stay zero until it is called.
 */
namespace RENLABEX.Ui
{
    public class CNewUnionWarVsRecord
    {
        int m_nUnionTotalKill;
        int m_nUnionTotalHelpKill;
        int m_nUnionTotalMoney;

        public int UnionTotalKill
        {
            get { return m_nUnionTotalKill; }
        }
        public int UnionTotalHelpKill
        {
            get { return m_nUnionTotalHelpKill; }
        }
        public int UnionTotalMoney
        {
            get { return m_nUnionTotalMoney; }
        }

        public void SetUp(int nKill, int nHelpKill, int Money)
        {
            m_nUnionTotalKill = nKill;
            m_nUnionTotalHelpKill = nHelpKill;
            m_nUnionTotalMoney = Money;
        }
    }
}
