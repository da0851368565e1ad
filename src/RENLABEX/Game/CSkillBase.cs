/*
 * Holds one skill's client state. UpdataByMsg copies the server's id, level, effect number and
 * cast cost, updates the matching hexagram entries, marks the skill open, selects the active
 * hexagram, resets the cooldown from skillLastCdTime and then raises EventSkillInfoUpdate.
 * Cooldowns are stored as an absolute finish tick compared against CTools.TickCount, with
 * CDNeedTime keeping the full length for display. StartCD, StartChangeCD and StartPublicCD all end
 * in SetCD, which extends a running cooldown rather than replacing it. The hexagram list is built
 * lazily from the skill template on first access through LtHexagram.
 */
using RENLABEX.Data;
using LiteCommon;
using LiteExtra;
using message;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    //技能消耗类型
    public enum E_CastCostType
    {
        Hp = 0,                 //hp消耗
        Life = 1,               //血肉消耗
        None = 99,              //无状态
        /// <summary>
        /// MP has the value 0, the same as Hp, so a cost type of 0 from the server compares equal
        /// to both names.
        /// </summary>
        MP = Hp,
    }

    /// <summary>
    /// 施法消耗信息
    /// </summary>
    public class CCastCostInfo
    {
        //消耗类型
        public E_CastCostType eCostType = E_CastCostType.None;

        //消耗值，客户端从服务器获取到的字符串。
        public string strCostValue;
    }

    public class CSkillBase
    {

        /// <summary>
        /// Filled only when DatSkill is read or assigned; CD reads this field directly.
        /// </summary>
        private SkillTemplate m_datSkill;
        private bool m_bOpen;
        private bool m_bNormalSkill;
        /// <summary>
        /// Absolute tick at which cooling ends, in the same units as CTools.TickCount.
        /// </summary>
        private int m_nCDFinishTime;
        /// <summary>
        /// Length of the current cooldown, which can exceed the time left once SetCD extends a
        /// running cooldown.
        /// </summary>
        private int nCDNeedTime;

        /// <summary>
        /// Id of the hexagram currently marked Active; it changes only through ActiveHexagrams.
        /// </summary>
        private int m_nActiveHexagrams;

        public float fEffectNum;

        //服务器通知里的数据
        public int nID;
        public int nLevel;
        public CCastCostInfo aCastCost;  //消耗。

        public float m_SkillEffectDelayPlayTime;    //技能特效延迟播放时间

        public bool bCanLevelUp;    //是否可以升级

        public CSkillBase(int nSkillID)
        {
            nID = nSkillID;
        }

        //冷却时间
        public int CD
        {
            get
            {
                // Uses the cached template, so it returns 0 until DatSkill has been read or set.
                // Otherwise cdtime is converted by ToFloat, with default 0 and the skill
                // environment for nID, and then truncated to int.
                if (m_datSkill != null)
                    if (m_datSkill.cdtime != null)
                        return (int)m_datSkill.cdtime.ToFloat(0, CGameMaster.Instance.MoudlePlay.World.Self.MechSkill.GetSkillExpEnv(nID));
                return 0;
            }
        }

        private List<CHexagramsInfo> m_ltHexagram;

        /// <summary>
        /// 技能的卦象信息。
        /// </summary>
        public List<CHexagramsInfo> LtHexagram
        {
            get
            {
                // A template without arrSkillHexagrams leaves the list null, so every read retries
                // InitHexagram and callers must handle null.
                if (m_ltHexagram == null)
                    InitHexagram();
                return m_ltHexagram;
            }
        }

        private CArmSlotInfo m_armSlotInfo;
        /// <summary>
        /// 技能对应的位置槽信息
        /// </summary>
        public CArmSlotInfo RamSlotInfo 
        {
            get 
            {
                return m_armSlotInfo;
            }
            set 
            {
                m_armSlotInfo = value;
            }
        }

        public int ActiveHexagrams
        {
            get { return this.m_nActiveHexagrams; }
            set
            {
                // With no hexagram list the new id is not stored, and the getter keeps returning
                // the previous one.
                if (this.LtHexagram == null)
                    return;
                for (int i = 0; i < this.LtHexagram.Count; i++)
                {
                    // In one pass this clears Active on the previously selected id and sets it on
                    // the new one, and each change fires that entry's EventInfoUpdate. Passing the
                    // current id sets that entry false and then true.
                    if (this.LtHexagram[i].m_nID == this.m_nActiveHexagrams)
                        this.LtHexagram[i].Active = false;
                    if (this.LtHexagram[i].m_nID == value)
                        this.LtHexagram[i].Active = true;
                }
                this.m_nActiveHexagrams = value;
            }
        }

        /// <summary>
        /// 是否开放。
        /// </summary>
        public bool BeOpen
        {
            get { return m_bOpen; }
            set { m_bOpen = value; }
        }

        /// <summary>
        /// 是否是普通攻击技能。
        /// </summary>
        public bool BeNormalSkill
        {
            get { return m_bNormalSkill; }
            set { m_bNormalSkill = value; }
        }

        /// <summary>
        /// 技能的模板数据。
        /// </summary>
        public SkillTemplate DatSkill
        {
            get
            {
                // Looks up the table on every read and overwrites the field, so a value passed to
                // the setter lasts only until the next read.
                AData<SkillTemplate>.Dict.TryGetValue(nID, out m_datSkill);
                return m_datSkill;
            }
            set { m_datSkill = value; }
        }

        /// <summary>
        /// 冷却完成的时间。
        /// </summary>
        public int CDFinishTime
        {
            get { return m_nCDFinishTime; }
            set { m_nCDFinishTime = value; }
        }

        /// <summary>
        /// 本次冷却总时间
        /// </summary>
        public int CDNeedTime
        {
            get { return nCDNeedTime; }
        }

        /// <summary>
        /// 是否在冷却中。
        /// </summary>
        /// <returns></returns>
        public bool IsCooling()
        {
            // True while the stored finish tick is still later than the current tick.
            return m_nCDFinishTime > CTools.TickCount();
        }

        /// <summary>
        /// 开始冷却，用于减冷却减免。
        /// </summary>
        /// <param name="qkness"></param>
        public void StartChangeCD(float qkness)
        {
			// Values above 1000 or below -100000 are logged and treated as 0. The value is in
			// thousandths: 200 shortens the cooldown by 20%, 1000 removes it, and a negative value
			// lengthens it.
			if (qkness > 1000 || qkness < -100000) {
				BLog.E(this, "技能出现冷却缩减属性数值异常，值为："+qkness);
				qkness = 0;
			}
            // Uses the configured second_skill_cd as the base length, not the skill's own CD.
            int cdNum = GameConfigData.Get().second_skill_cd;
            int newCd = CTools.TickCount() + cdNum;
            // Acts only when the running cooldown would end before now plus the unreduced base, so
            // a longer cooldown already in progress is left alone. Example: base 1000 ticks and
            // qkness 200 with no cooldown running give a finish of now + 800.
            if (m_nCDFinishTime < newCd)
            {
                if (!this.DatSkill.bNormalSkill)
                {
                    cdNum = (int)(cdNum * (1 - qkness * 0.001f));
                }

                // Ending the cooldown first makes SetCD take its non-extending branch, so the new
                // length replaces the time remaining instead of adding to it.
                FinishCD();
                SetCD(cdNum);
            }
        }

        /// <summary>
        /// 启动CD
        /// </summary>
        /// <param name="qkness"></param>
        public void StartCD(float qkness)
        {
			if (qkness > 1000||qkness<-100000) {
				BLog.E(this, "技能出现冷却缩减属性数值异常，值为："+qkness);
				qkness = 0;
			}
            // Skills with bNormalSkill skip the reduction. For other skills, CD 5000 with qkness
            // 300 gives 3500.
            int cdNum = this.CD;
            if (!this.DatSkill.bNormalSkill)
            {
                cdNum = (int)(cdNum * (1 - qkness * 0.001f));
            }

            SetCD(cdNum);
        }

        /// <summary>
        /// 启动公共CD
        /// </summary>
        public void StartPublicCD(int coldTime)
        {
            // Goes through SetCD, so a public cooldown is added on top of any cooldown already
            // running.
            SetCD(coldTime);
        }

        /// <summary>
        /// 强制调整CD
        /// </summary>
        /// <param name="coldTime"></param>
        public void SetCDTo(int coldTime)
        {
            // Sets both the finish tick and the total directly, discarding any running cooldown;
            // negative values become 0.
            coldTime = coldTime < 0 ? 0 : coldTime;

            int nCurTime = CTools.TickCount();
            m_nCDFinishTime = nCurTime + coldTime;
            nCDNeedTime = coldTime;
        }

        /// <summary>
        /// 设置CD时间。
        /// </summary>
        /// <param name="coldTime"></param>
        public void SetCD(int coldTime)
        {
			var oGameConfigData = GameConfigData.Get ();
			if (oGameConfigData != null) {
				int error = oGameConfigData.player_skill_colddown_error;
				// A positive player_skill_colddown_error acts as an upper bound: longer values are
				// logged and cut to it, and 0 or less disables the check.
				if(error>0&&coldTime>error) 
				{
					BLog.E(this, "技能出现冷却时长数值超上限异常，值为："+coldTime);
					coldTime = error;
				}
			}
            int nCurTime = CTools.TickCount();
            // While cooling, the new time is added to what remains. Example: now 3000 and finish
            // 5000 with coldTime 1000 give 3000 ticks and a finish of 6000. CDNeedTime rises to
            // 3000 only if it was smaller.
            if (m_nCDFinishTime > nCurTime)
            {
                int realCDNeedTime = m_nCDFinishTime - nCurTime + coldTime;
                if (realCDNeedTime > nCDNeedTime)
                {
                    nCDNeedTime = realCDNeedTime;
                }

                m_nCDFinishTime = nCurTime + realCDNeedTime;
            }
            else
            {
                // With no cooldown running, negative lengths are clamped to 0 and the total
                // becomes the new length.
                coldTime = coldTime < 0 ? 0 : coldTime;
                m_nCDFinishTime = nCurTime + coldTime;
                nCDNeedTime = coldTime;
            }
        }

        /// <summary>
        /// 设置CD时间
        /// </summary>
        /// <param name="nStartTime"></param>
        /// <param name="nTotalTime"></param>
        public void SetCDPart(int nStartTime, int nTotalTime)
        {
            // nStartTime is the time left and nTotalTime the full length, so progress can show a
            // partly elapsed cooldown, for example 2000 left of 5000.
            int nCurTime = CTools.TickCount();
            m_nCDFinishTime = nCurTime + nStartTime;
            nCDNeedTime = nTotalTime;
        }

        /// <summary>
        /// 强制CD结束
        /// </summary>
        public void FinishCD()
        {
            // Setting the finish tick to now makes IsCooling false at once; CDNeedTime keeps its
            // last value.
            m_nCDFinishTime = CTools.TickCount();
        }

        /// <summary>
        /// 返回技能的卦象信息。
        /// </summary>
        /// <param name="nModelId"></param>
        /// <returns></returns>
        public CHexagramsInfo GetHexagreamsById(int nModelId)
        {
            // Reading LtHexagram may first build the list from the template.
            if (this.LtHexagram == null)
                return null;

            for (int i = 0; i < this.LtHexagram.Count; i++)
            {
                if (this.LtHexagram[i] != null)
                {
                    if (this.LtHexagram[i].m_nID == nModelId)
                        return this.LtHexagram[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 初始化卦象信息
        /// </summary>
        public void InitHexagram()
        {
            if (DatSkill == null)
                return;

            //初始化卦象信息
            if (this.DatSkill.arrSkillHexagrams != null)
            {
                // Replaces any existing list, so calling this again loses the Open, Level and
                // Active state and the subscribers of the old entries.
                this.m_ltHexagram = new List<CHexagramsInfo>();
                for (int i = 0; i < this.DatSkill.arrSkillHexagrams.Length; i++)
                {
                    CHexagramsInfo aInfo = new CHexagramsInfo(DatSkill.arrSkillHexagrams[i]);
                    this.m_ltHexagram.Add(aInfo);
                }
            }
        }



        /// <summary>
        /// 技能属性变化通知。
        /// </summary>
        /// <param name="aSkill"></param>
        public delegate void DelegateSkillInfoUpdate(CSkillBase aSkill);
        public DelegateSkillInfoUpdate m_EventSkillInfoUpdate;
        public DelegateSkillInfoUpdate EventSkillInfoUpdate
        {
            get { return m_EventSkillInfoUpdate; }
            set { m_EventSkillInfoUpdate = value; }
        }

        public void UpdataByMsg(SkillUpdateInfo msgSkillInfo)
        {
            nID = msgSkillInfo.id;
            nLevel = msgSkillInfo.level;
            // Levels of 0 or below are raised to 1, so the later nLevel > 0 test always sets
            // m_bOpen to true.
            if (nLevel <= 0)
                nLevel = 1;
            fEffectNum = msgSkillInfo.effectNum; 

            //施法消耗信息。
            if (msgSkillInfo.costinfo != null)
            {
                aCastCost = new CCastCostInfo();
                aCastCost.eCostType = (E_CastCostType)msgSkillInfo.costinfo.costType;
                // Only the Hp cost type, value 0 and shared with MP, keeps the server's string;
                // other types leave strCostValue null.
                if (aCastCost.eCostType == E_CastCostType.Hp)
                {
                    aCastCost.strCostValue = msgSkillInfo.costinfo.value;
                }
            }
            else
            {
                // A missing cost block still produces a cost object of type None, so aCastCost is
                // never null after this method.
                aCastCost = new CCastCostInfo();
                aCastCost.eCostType = E_CastCostType.None;
            }

            //卦象信息。
            if (msgSkillInfo.hexagrams != null)
            {
                for (int i = 0; i < msgSkillInfo.hexagrams.Count; i++)
                {
                    // Server entries whose id is not in this skill's list are ignored. Each match
                    // fires its EventInfoUpdate twice, once for Open and once for Level.
                    CHexagramsInfo aInfo = GetHexagreamsById(msgSkillInfo.hexagrams[i].hexagramId);
                    if (aInfo != null)
                    {
                        aInfo.Open = msgSkillInfo.hexagrams[i].level > 0;
                        aInfo.Level = msgSkillInfo.hexagrams[i].level;
                    }
                }
            }

            if (this.nLevel > 0)
            {
                m_bOpen = true;
            }
            else
            {
                m_bOpen = false;
            }

            // Runs after the Open and Level updates above; the setter moves the Active flag
            // between entries.
            this.ActiveHexagrams = msgSkillInfo.CurrUseHexagramId;//开启的卦象信息。

            // The remaining cooldown from the server replaces any local cooldown outright.
            this.SetCDTo(msgSkillInfo.skillLastCdTime);

            if (EventSkillInfoUpdate != null)
            {
                EventSkillInfoUpdate(this);
            }
        }


        /// <summary>
        /// 新开某个插槽。
        /// </summary>
        /// <param name="nSlotId"></param>
        public void OpenArm(int nSlotId)
        {

        }

        /// <summary>
        /// 装备某个星盘
        /// </summary>
        /// <param name="nSlotId"></param>
        /// <param name="nItemId"></param>
        public void SetArmItem(int nSlotId, int nItemId)
        {
            
        }

        /// <summary>
        /// 通过位置返回卦象信息。
        /// </summary>
        /// <param name="nPosId"></param>
        /// <returns></returns>
        public CHexagramsInfo GetHexaByPosId(int nPosId)
        {
            if (this.LtHexagram == null)
                return null;

            for (int i = 0; i < this.LtHexagram.Count; i++)
            {
                if (this.LtHexagram[i] != null)
                {
                    // Matches on the config's nHexagramsPos. Entries with no config row are
                    // skipped, and the first match wins.
                    if (this.LtHexagram[i].DatHexagrams != null && this.LtHexagram[i].DatHexagrams.nHexagramsPos == nPosId)
                        return this.LtHexagram[i];
                }
            }
            return null;
        }

        /// <summary>
        /// 返回开通的卦象数量
        /// </summary>
        /// <returns></returns>
        public int GetOpendHexagramsCount()
        {
            // Reads the field rather than LtHexagram, so it returns 0 without building the list
            // when it has not been built yet.
            if (m_ltHexagram == null)
                return 0;
            int nCount = 0;
            for (int i = 0; i < this.m_ltHexagram.Count; i++)
            {
                if (m_ltHexagram[i].Open)
                    nCount++;
            }
            return nCount;
        }
    }
}
