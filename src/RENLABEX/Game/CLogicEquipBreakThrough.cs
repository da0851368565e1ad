/*
 * Keeps the client's equipment devour and break-through state in step with the server. Create
 * registers handlers for replies 2226 and 2228, and Release unregisters them and drops the cached
 * model, so replies are only handled between those two calls. SendEatEqip and
 * SendEqiupBreakThrough send requests 2225 and 2227. A reply with result 1 looks up the matching
 * equipment by uid among the item logic's equipment cells, writes the new devour values into that
 * item, recomputes the break-through red points and raises the matching refresh delegate. The
 * break-through reply also replaces CurEquipDevourModel.
 */
using RENLABEX.Net;
using RENLABEX.Ui;
using message;
using System.Collections.Generic;

namespace RENLABEX.Game
{
    public class CLogicEquipBreakThrough : CLogicBase
    {
        private CMoudlePlay m_iMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public CLogicEquipBreakThrough(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }

        private UiEquipBreakThroughLogic m_aEquipBreakThroughLogic;
        /// <summary>
        /// Created on first access and reused after that; Release does not clear it.
        /// </summary>
        public UiEquipBreakThroughLogic EquipBreakThrough
        {
            get
            {
                if (this.m_aEquipBreakThroughLogic == null)
                {
                    this.m_aEquipBreakThroughLogic = new UiEquipBreakThroughLogic(this.MoudlePlay);
                }
                return this.m_aEquipBreakThroughLogic;
            }
        }

        private CEquipDevourModel m_EquipDevourModel;
        /// <summary>
        /// Null until the first successful break-through reply, and null again after Release.
        /// </summary>
        public CEquipDevourModel CurEquipDevourModel
        {
            get { return m_EquipDevourModel; }
        }

        #region 消息委托

        public delegate void DelegateRefreshEquipDevourExp(CEquipItemInfo aInfo);
        /// <summary>
        /// Raised with the updated item after a successful devour reply; a null delegate means
        /// nothing is notified.
        /// </summary>
        public DelegateRefreshEquipDevourExp EventRefreshEquipExp;

        public delegate void DelegateRefreshEquipBreakInfo(CEquipItemInfo aInfo);
        /// <summary>
        /// Raised with the updated item after a successful break-through reply has written battle
        /// power, experience and level.
        /// </summary>
        public DelegateRefreshEquipBreakInfo EventRefreshEquipBreakInfo;

        #endregion


        public override void Create()
        {
            base.Create();

            // Release must unregister these same id, type and handler pairs, or the handlers stay
            // attached after this object is released.
            ATPackage.Instance.RegistResponseCallback<SEquipDevourResultMsg2226>(2226, HandleEquipEathMsg);
            ATPackage.Instance.RegistResponseCallback<SEquipBreakThoughMsg2228>(2228, HandleEquipBreakThrough);
        }

        public override void Release()
        {
            ATPackage.Instance.UnregistResponseCallBack<SEquipDevourResultMsg2226>(2226, HandleEquipEathMsg);
            ATPackage.Instance.UnregistResponseCallBack<SEquipBreakThoughMsg2228>(2228, HandleEquipBreakThrough);

            m_EquipDevourModel = null;

            base.Release();
        }

        /// <summary>
        /// 处理装备吞噬返回
        /// </summary>
        private void HandleEquipEathMsg(SEquipDevourResultMsg2226 result)
        {
            // Any result other than 1 is ignored, so the item stays unchanged and no event fires.
            if (result.result == 1)
            {
                CItemBaseCell[] aCellList = MoudlePlay.ItemLogic.GetAllEquip();
                if (aCellList == null || aCellList.Length == 0) return;

                CItemBaseInfo aInfo = null;
                for (int i = 0; i < aCellList.Length; i++)
                {
                    if (aCellList[i] == null) continue;
                    aInfo = aCellList[i].Meta;
                    if (aInfo == null) continue;

                    // Relies on every non-null Meta in the equipment cells being a CEquipItemInfo,
                    // because aEquip is used without a null check.
                    CEquipItemInfo aEquip = aInfo as CEquipItemInfo;
                    if (aEquip.strUid == result.equipId)
                    {
                        // Only the experience comes from this reply; level and battle power change
                        // only through a break-through reply.
                        aEquip.nDevourExp = result.exp;

                        // Runs only when a uid matches, so if no equipment matches, neither the
                        // red points nor the event are touched.
                        CheckEquipBreakThroughRedPoint();

                        if (EventRefreshEquipExp != null)
                        {
                            EventRefreshEquipExp(aEquip);
                        }
                        // Stops at the first match, treating equipment uids as unique.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 处理装备突破返回
        /// </summary>
        private void HandleEquipBreakThrough(SEquipBreakThoughMsg2228 result)
        {
            if (result.result == 1)
            {
                // Stored before the search, so CurEquipDevourModel updates even when the equipment
                // list is empty or no uid matches.
                m_EquipDevourModel = new CEquipDevourModel(result.model);

                CItemBaseCell[] aCellList = MoudlePlay.ItemLogic.GetAllEquip();
                if (aCellList == null || aCellList.Length == 0) return;

                CItemBaseInfo aInfo = null;
                for (int i = 0; i < aCellList.Length; i++)
                {
                    if (aCellList[i] == null) continue;
                    aInfo = aCellList[i].Meta;
                    if (aInfo == null) continue;

                    CEquipItemInfo aEquip = aInfo as CEquipItemInfo;
                    if (aEquip.strUid == m_EquipDevourModel.EquipId)
                    {
                        aEquip.nGSValue = m_EquipDevourModel.Battlepower;
                        aEquip.nDevourExp = m_EquipDevourModel.Exp;
                        aEquip.nDevourLevel = m_EquipDevourModel.Level;

                        CheckEquipBreakThroughRedPoint();

                        if (EventRefreshEquipBreakInfo != null)
                        {
                            EventRefreshEquipBreakInfo(aEquip);
                        }
                        break;
                    }
                }
            }
        }

        private void CheckEquipBreakThroughRedPoint()
        {
            // When the function is closed, only the main break-through red point is cleared; the
            // page red point keeps its last state.
            if (!MoudlePlay.IsOpenFunction(E_UIForType.UI_EquipBreakThrough, false, 0))
            {
                MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThrough, false, false);
                return;
            }

            // Reaches the UI logic through MoudlePlay.LogicEquipBreakThrough rather than this
            // instance's own EquipBreakThrough property.
            bool isShow = MoudlePlay.LogicEquipBreakThrough.EquipBreakThrough.CheckRedPoint();
            MoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThrough, isShow, false);
            m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.EquipBreakThroughPage, isShow, true);
        }

        /// <summary>
        /// Copies the material ids into the request in list order. An empty list sends only the
        /// target id, and a null list throws before anything is sent.
        /// </summary>
        public void SendEatEqip(string equipID,List<string> materialEqipIDList)
        {
            CEquipDevourMsg2225 msg = new CEquipDevourMsg2225();
            msg.equipId = equipID;
            for (int i = 0; i < materialEqipIDList.Count; i++)
            {
                msg.devourEquipId.Add(materialEqipIDList[i]);
            }

            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }

        /// <summary>
        /// Sends the item's current devour level with its uid; the item itself changes only when
        /// reply 2228 arrives.
        /// </summary>
        public void SendEqiupBreakThrough(CEquipItemInfo aEquip)
        {
            CEquipBreakThoughMsg2227 msg = new CEquipBreakThoughMsg2227();
            msg.equipId = aEquip.strUid;
            msg.devourLevel = aEquip.nDevourLevel;

            ATPackage.Instance.SendToServer(msg, this.MoudlePlay.Master.NetGame, null);
        }
    }
}
