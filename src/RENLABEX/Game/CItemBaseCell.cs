/*
 * Tracks a stack of one item. Add and Del keep Count within the model's num_limited. Each returns
 * the amount that could not be added or removed, then raises EventUpdateCell.
 */
namespace RENLABEX.Game
{
    public class CItemBaseCell
    {
        protected CItemBaseInfo m_aMeta;
        private int m_nCount;

        public CItemBaseInfo Meta
        {
            get
            {
                return this.m_aMeta;
            }
        }

        /// <summary>
        /// The setter bypasses the stack limit and raises no event.
        /// </summary>
        public int Count
        {
            get
            {
                return this.m_nCount;
            }
            set
            {
                this.m_nCount = value;
            }
        }

        protected CItemBaseCell()
        {
        }

        public CItemBaseCell(CItemBaseInfo aMeta)
        {
            this.m_aMeta = aMeta;
        }

        /// <summary>
        /// Example: with num_limited 99 and Count 90, Add(20) sets Count to 99 and returns 11.
        /// Without model data nothing changes and the whole amount is returned, but the event still
        /// fires.
        /// </summary>
        public int Add(int nNumber)
        {
            if (this.m_aMeta != null && this.m_aMeta.aModelData != null)
            {
                int num = this.m_aMeta.aModelData.num_limited - this.m_nCount;
                if (nNumber <= num)
                {
                    this.m_nCount += nNumber;
                    nNumber = 0;
                }
                else
                {
                    this.m_nCount = this.m_aMeta.aModelData.num_limited;
                    nNumber -= num;
                }
            }
            if (this.EventUpdateCell != null)
                this.EventUpdateCell(this);
            return nNumber;
        }

        /// <summary>
        /// Example: with Count 3, Del(5) sets Count to 0 and returns 2. The stack limit plays no
        /// part here.
        /// </summary>
        public int Del(int nNumber)
        {
            if (this.m_aMeta != null && this.m_aMeta.aModelData != null)
            {
                if (this.m_nCount >= nNumber)
                {
                    this.m_nCount -= nNumber;
                    nNumber = 0;
                }
                else
                {
                    int num = this.m_nCount;
                    this.m_nCount = 0;
                    nNumber -= num;
                }
            }
            if (this.EventUpdateCell != null)
                this.EventUpdateCell(this);
            return nNumber;
        }
        public CItemBaseCell.DelegateUpdateDelCell EventUpdateCell;
        public delegate void DelegateUpdateDelCell(CItemBaseCell cell);
    }
}
