/*
 * Drives a pre-heat reward feature through two request and reply pairs. SendReqFuncPreheat2669
 * asks for the feature data. The 2670 reply fills the shared FuncPreheatInfo and opens either the
 * task panel or the main panel, depending on the toggle set by SetToggle.
 * SendReqGetPreheatReward2671 claims one position, and the 2672 reply updates that position's
 * status and raises EventGetPreheatReward2672. Create registers both reply handlers, so it must
 * run before replies arrive; Release unregisters them and drops the cached info and the toggle.
 */
using System.Linq;
using System.Collections.Generic;
using RENLABEX.Ui;
using LiteExtra;
using RENLABEX.Net;
using RENLABEX.Data;

namespace RENLABEX.Game
{
    public class CLogicAdverisement : CLogicBase
    {
        /// <summary>
        /// Signature of the callback raised after a 2672 reply; positionId is the position carried
        /// back in the reply message.
        /// </summary>
        public delegate void DelegateGetPreheatReward2672(int positionId);

        /// <summary>
        /// Invoked directly by HandleRespGetPreheatReward2672; when it is null, the reply only
        /// updates the stored statuses.
        /// </summary>
        public DelegateGetPreheatReward2672 EventGetPreheatReward2672 = null;
        private CMoudlePlay m_iMoudlePlay = null;
        private FuncPreheatInfo m_curFunPreheatInfo = null;
        /// <summary>
        /// Chooses the panel that the 2670 reply opens: true opens the task panel and false opens
        /// the main panel. SetToggle sets it and Release resets it to false.
        /// </summary>
        private bool m_bSelect = false;
        private UiAdvertisementMainLogic m_UiAdvertisementMainLogic = null;
        private UiAdvertisementTaskLogic m_UiAdvertisementTaskLogic = null;

        public CMoudlePlay MoudlePlay
        {
            get
            {
                return this.m_iMoudlePlay;
            }
        }

        public CLogicAdverisement(CMoudlePlay aMoudlePlay)
        {
            this.m_iMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Built lazily so handlers and panels can read it before any 2670 reply. Until SetUp runs,
        /// its strings are empty and its status table is null.
        /// </summary>
        public FuncPreheatInfo CurFuncPreheatInfo
        {
            get
            {
                if (m_curFunPreheatInfo == null)
                {
                    m_curFunPreheatInfo = new FuncPreheatInfo();
                }

                return m_curFunPreheatInfo;
            }
        }

        public bool ToggleSelect
        {
            get 
            {
                return m_bSelect;
            }
        }

        /// <summary>
        /// The panel logic object is created on first access and the same instance is reused
        /// afterwards; the task panel getter below works the same way.
        /// </summary>
        public UiAdvertisementMainLogic CUiAdvertisementMainLogic
        {
            get
            {
                if (m_UiAdvertisementMainLogic == null)
                {
                    m_UiAdvertisementMainLogic = new UiAdvertisementMainLogic(this.MoudlePlay);
                }
                return m_UiAdvertisementMainLogic;
            }
        }

        public UiAdvertisementTaskLogic CUiAdvertisementTaskLogic
        {
            get
            {
                if (m_UiAdvertisementTaskLogic == null)
                {
                    m_UiAdvertisementTaskLogic = new UiAdvertisementTaskLogic(this.MoudlePlay);
                }
                return m_UiAdvertisementTaskLogic;
            }
        }

        /// <summary>
        /// Registers the handlers for message ids 2670 and 2672; Release removes the same id and
        /// handler pairs.
        /// </summary>
        public override void Create()
        {
            ATPackage.Instance.RegistResponseCallback<message.SRespFuncPreheat2670>(2670, HandleRespFuncPreheat2670);
            ATPackage.Instance.RegistResponseCallback<message.SRespGetPreheatReward2672>(2672, HandleRespGetPreheatReward2672);
            base.Create();
        }    

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<message.SRespFuncPreheat2670>(2670, HandleRespFuncPreheat2670);
            ATPackage.Instance.UnregistResponseCallBack<message.SRespGetPreheatReward2672>(2672, HandleRespGetPreheatReward2672);
            // Dropping the info makes CurFuncPreheatInfo build an empty one on next access, so
            // statuses from before the release are not read again.
            m_curFunPreheatInfo = null;
            m_bSelect = false;
            base.Release();
        }

        public override void ReconnectSuccess()
        {
            // The getters build the panel logic on first access, so the null checks pass and
            // IsShowing alone decides whether each panel is closed after reconnecting.
            if(CUiAdvertisementMainLogic != null && CUiAdvertisementMainLogic.IsShowing)
            {
                CUiAdvertisementMainLogic.Close();
            }
            if(CUiAdvertisementTaskLogic != null && CUiAdvertisementTaskLogic.IsShowing)
            {
                CUiAdvertisementTaskLogic.Close();
            }
            base.ReconnectSuccess();
        }

        /// <summary>
        /// 请求预加载信息
        /// </summary>
        public void SendReqFuncPreheat2669()
        {
            message.CReqFuncPreheat2669 req = new message.CReqFuncPreheat2669();
            ATPackage.Instance.SendToServer(req, this.MoudlePlay.Master.NetGame);
        }

        /// <summary>
        /// 请求领取奖励
        /// </summary>
        public void SendReqGetPreheatReward2671(int _position)
        {
            message.CReqGetPreheatReward2671 req = new message.CReqGetPreheatReward2671();
            req.position = _position;
            ATPackage.Instance.SendToServer(req, this.MoudlePlay.Master.NetGame);
        }

        public void HandleRespFuncPreheat2670(message.SRespFuncPreheat2670 msg)
        {
            // The info is filled before a panel opens so the panel reads the new data. The choice
            // of panel uses the toggle at the moment the reply arrives, not when the request was
            // sent.
            CurFuncPreheatInfo.SetUp(msg);

            if(m_bSelect)
            {
                CUiAdvertisementTaskLogic.Open();
            }
            else
            {
                CUiAdvertisementMainLogic.Open();
            }
        }

        public void HandleRespGetPreheatReward2672(message.SRespGetPreheatReward2672 msg)
        {
            // Only positions created by the last SetUp are changed. An unknown position is
            // ignored, but listeners are still notified with it.
            CurFuncPreheatInfo.UpdateRewardStaus(msg.award_status);

            if(EventGetPreheatReward2672 != null)
            {
                EventGetPreheatReward2672(msg.position);
            }
        }

        public void SetToggle(bool isToggle)
        {
            m_bSelect = isToggle;
        }
    }

    public class FuncPreheatInfo
    {
        /// <summary>
        /// 位置奖励状态
        /// </summary>
        private Dictionary<int,int> award_staus = null;
        /// <summary>
        /// 福利说明的图片路径
        /// </summary>
        private string background_2 = "";
        /// <summary>
        /// 福利奖励图标显示
        /// </summary>
        private string item_show="" ;
        /// <summary>
        /// 福利说明的文本
        /// </summary>
        private string explain_txt2="";
        /// <summary>
        /// 收集任务的图片路径
        /// </summary>
        private string background_3="";
        /// <summary>
        /// 解锁条件
        /// </summary>
        private string unlocking_condition="";
        /// <summary>
        /// 收集任务说明的文本
        /// </summary>
        private string explain_txt3="";
        /// <summary>
        /// 收集任务领奖展示图标
        /// </summary>
        private string item_award="";

        private Dictionary<int, IdAndIntValue> m_dicParameters = null;

        public string Background_2
        {
            get 
            {
                return background_2;
            }
        }
        public string Item_Show
        {
            get 
            {
                return item_show;
            }
        }
        public string Explain_txt2
        {
            get 
            {
                return explain_txt2;
            }
        }
        public string Background_3
        {
            get 
            {
                return background_3;
            }
        }
        public string Unlocking_condition
        {
            get 
            {
                return unlocking_condition;
            }
        }
        public string Explain_txt3
        {
            get 
            {
                return explain_txt3;
            }
        }
        public string Item_award
        {
            get 
            {
                return item_award;
            }
        }

        /// <summary>
        /// Replaces all state from a 2670 reply. A key repeated within msg.award_status or
        /// msg.parameters makes Dictionary.Add throw, which leaves the info partly filled.
        /// </summary>
        public void SetUp(message.SRespFuncPreheat2670 msg)
        {
            background_2 = msg.background_2;
            item_show = msg.item_show;
            explain_txt2 = msg.explain_txt2;
            background_3 = msg.background_3;
            unlocking_condition = msg.unlocking_condition;
            explain_txt3 = msg.explain_txt3;
            item_award = msg.item_award;

            if (award_staus == null)
            {
                award_staus = new Dictionary<int, int>();
            }
            else
            {
                award_staus.Clear();
            }

            foreach (var item in msg.award_status)
            {
                award_staus.Add(item.key, item.value);
            }

            // Rebuilt in ascending key order because CheckCanReward walks Keys in enumeration
            // order and treats the key before a position as the position before it. For example,
            // keys received as 3, 1, 2 are reinserted as 1, 2, 3.
            award_staus = award_staus.OrderBy(p => p.Key).ToDictionary(p => p.Key, o => o.Value);

            if(m_dicParameters == null)
            {
                m_dicParameters = new Dictionary<int, IdAndIntValue>();
            }
            else
            {
                m_dicParameters.Clear();
            }

            for (int i = 0; i < msg.parameters.Count; i++)
            {
                // Each position key maps to its two parameters, stored as nID from parameter1 and
                // nValue from parameter2.
                m_dicParameters.Add(msg.parameters[i].key, new IdAndIntValue() { nID = msg.parameters[i].parameter1, nValue = msg.parameters[i].parameter2 });
            }
        }

        public RewardStaus GetRewardStausByKey(int key)
        {
            // Casts the stored int to RewardStaus, and a position with no entry reads as NoGet.
            // SetUp must have run first, because award_staus is null before that.
            if (award_staus.ContainsKey(key))
            {
                 return (RewardStaus)award_staus[key];
            }

            return RewardStaus.NoGet;
        }

        public void UpdateRewardStaus(message.KeyValuePair _award_staus)
        {
            // Only overwrites a key that SetUp created; a new key is never added here.
            if(award_staus.ContainsKey(_award_staus.key))
            {
                award_staus[_award_staus.key] = _award_staus.value;
            }
        }

        /// <summary>
        /// 领取礼包 前置条件 (当要领取礼包前面有未领取的礼包 则不可以领)
        /// </summary>
        public bool CheckCanReward(int positionId)
        {
            // Stays -1 when positionId is not a key. The final check then reads key -1, which is
            // NoGet unless -1 is a key, so the result is false.
            int id = -1;

            int[] keys = award_staus.Keys.ToArray();
            // The first position can be claimed only when its own status is CanGet. Any later
            // position only needs the position before it to be HasGot, and its own status is not
            // checked. Example: keys 1, 2, 3 with HasGot, CanGet, NoGet give true for 2 and false
            // for 3.
            for (int i = 0; i < keys.Length; i++)
            {
                if (keys[i] == positionId)
                {
                    if (i == 0)
                    {
                        return GetRewardStausByKey(positionId) == RewardStaus.CanGet;
                    }
                    else
                    {
                        id = keys[i - 1];
                    }
                }
            }

            return GetRewardStausByKey(id) == RewardStaus.HasGot;
        }

        public IdAndIntValue GetCurParametersByPositionId(int positionId)
        {
            // Returns null for a position without parameters; SetUp must have run first, since the
            // table is null until then.
            if (m_dicParameters.ContainsKey(positionId))
                return m_dicParameters[positionId];

            return null;
        }
    }
}
