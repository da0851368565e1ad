/*
 * Tracks the union's technology list and remaining study count, kept in step with three server
 * messages. The constructor registers their handlers and Release removes them. Message 1408
 * rebuilds allTheTechnologyInfo from the technology table with server levels laid on top, 1410
 * updates one entry after an upgrade, and 776 recomputes the remaining study count. The send
 * methods only post requests; results arrive through those handlers, which tell the UI through the
 * public Action fields.
 */
using System;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Data;
using message;
using RENLABEX.Net;
using RENLABEX.Ui;

namespace RENLABEX.Game {
    public class CUnionTechStudy {
        #region 属性
        /// <summary>
        /// 剩余研习次数
        /// </summary>
        int m_TheLeftStudyCounts;
        public int TheLeftStudyCounts {
            get { return m_TheLeftStudyCounts; }
            set { m_TheLeftStudyCounts = value; }
        }
        /// <summary>
        /// 玩家点击灵脉加研习度的次数
        /// </summary>
        public int DragonVeinClickCount {
            get;
            set;
        }
        /// <summary>
        /// 科技研习红点是否已经第一次显示过
        /// </summary>
        public bool IsShowedStudyRedPoint {
            get;
            set;
        }
        #endregion
        /// <summary>
        /// Owning union logic; m_iMoudlePlay reads MoudlePlay through it on each access.
        /// </summary>
        private CLogicUnion m_aUnionLogic;
        private UiUnionTechStudyLogic m_uiUnionTechStudyLogic;
        private CMoudlePlay m_iMoudlePlay { get { return m_aUnionLogic.MoudlePlay; } }
        /// <summary>
        /// Rebuilt in full by every 1408 message, one entry per table row; the other handlers look
        /// entries up by m_ID with List.Find, which returns the first match.
        /// </summary>
        public List<SingleTechnologyInfo> allTheTechnologyInfo = new List<SingleTechnologyInfo>();
        public CUnionTechStudy(CLogicUnion alogic) {
            m_aUnionLogic = alogic;
            ATPackage.Instance.RegistResponseCallback<SUnionPropListMsg1408>(1408, HandleInitTheUnionTechnologyInfo);
            ATPackage.Instance.RegistResponseCallback<SUnionPropUpLevelResultMsg1410>(1410, HandleUnionPropUpLevelResultMsg);
            ATPackage.Instance.RegistResponseCallback<SUnionTechnologyUpExp776>(776, HandleUnionTechnologyUpExp);
        }
        /// <summary>
        /// The cached window is closed and dropped only when it is showing; a hidden one stays
        /// cached.
        /// </summary>
        public void Release() {
            ATPackage.Instance.UnregistResponseCallBack<SUnionPropListMsg1408>(1408, HandleInitTheUnionTechnologyInfo);
            ATPackage.Instance.UnregistResponseCallBack<SUnionPropUpLevelResultMsg1410>(1410, HandleUnionPropUpLevelResultMsg);
            ATPackage.Instance.UnregistResponseCallBack<SUnionTechnologyUpExp776>(776, HandleUnionTechnologyUpExp);
            if (m_uiUnionTechStudyLogic != null && m_uiUnionTechStudyLogic.IsShowing) {
                m_uiUnionTechStudyLogic.Close();
                m_uiUnionTechStudyLogic = null;
            }
        }
        /// <summary>
        /// 发送公会研究进度请求
        /// </summary>
        /// <param name="_type">1-灵脉 2-加班费 3-元宝</param>
        public void OnClickContribute(int _type) {
            CUnionTechnologyUpExp775 msg = new CUnionTechnologyUpExp775();
            msg.type = _type;
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }
        /// <summary>
        /// 发送科技升级请求
        /// </summary>
        /// <param name="_techId">科技ID</param>
        public void OnClickUpGrade(int _techId) {
            CUnionPropUpLevelMsg1409 msg = new CUnionPropUpLevelMsg1409();
            msg.technology = _techId;
            ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame);
        }

        #region 界面
        /// <summary>
        /// Creates the window logic on first access and returns the same instance afterwards.
        /// </summary>
        public UiUnionTechStudyLogic UnionTechStudyLogic {
            get {
                if (m_uiUnionTechStudyLogic == null) {
                    m_uiUnionTechStudyLogic = new UiUnionTechStudyLogic(m_iMoudlePlay);
                }
                return m_uiUnionTechStudyLogic;
            }
        }
        #endregion

        #region 回调
        /// <summary>
        /// 成功返回某个科技升级完成后界面需要刷新的信息
        /// </summary>
        public System.Action<SingleTechnologyInfo> TechnologyUpSuccess;//说明：通过传进来的参数可以刷新对应的技能信息

        /// <summary>
        /// 更新公会科技的每一条信息。当前公会等级不会小于1级
        /// </summary>
        public System.Action UnionTechnologyInfoRefresh;

        /// <summary>
        /// 刷新公会贡献度等
        /// </summary>
        public System.Action<int> UnionContributeRefresh;
        #endregion

        #region 协议
        /// <summary>
        /// 初始化当前公会所有的科技信息，为了界面显示
        /// </summary>
        /// <param name="msg"></param>
        void HandleInitTheUnionTechnologyInfo(SUnionPropListMsg1408 msg) {//初始化该公会的科技信息
            CheckStudyRedPoint();
            allTheTechnologyInfo.Clear();
            // Every table entry starts at level 0. Levels from the server are then laid on top,
            // and only after that does SetUpLevelData run on each entry, so level data is computed
            // from final levels.
            var temp = UnionTechnologyData.Dict.GetEnumerator();
            while (temp.MoveNext()) {
                SingleTechnologyInfo theAttr = new SingleTechnologyInfo();//单个科技信息
                theAttr.SetUpBaseData(temp.Current.Value);
                theAttr.m_levelId = 0;
                allTheTechnologyInfo.Add(theAttr);
            }
            //修改对应的信息
            {
                if (msg.unionTechnologyInfo != null) {//如果Level为 0的话，服务器并不会将单个科技的信息发送
                    for (int i = 0; i < msg.unionTechnologyInfo.Count; i++) {
                        // A null result means the server's id is not in the table, and that entry
                        // is skipped.
                        SingleTechnologyInfo theAttr = allTheTechnologyInfo.Find(p => p.m_ID == msg.unionTechnologyInfo[i].technologyId);
                        if (theAttr != null) {
                            theAttr.m_ID = msg.unionTechnologyInfo[i].technologyId;
                            theAttr.m_levelId = msg.unionTechnologyInfo[i].level;
                        }
                    }
                }
            }
            {//设置每个科技对应的具体的数值信息
                int count = allTheTechnologyInfo.Count;
                for (int i = 0; i < count; i++) {
                    if (allTheTechnologyInfo[i] != null) {
                        allTheTechnologyInfo[i].SetUpLevelData();
                    }
                }
            }
            if (UnionTechnologyInfoRefresh != null) {
                UnionTechnologyInfoRefresh();
            }
        }
        /// <summary>
        /// 升级单个科技的回应
        /// </summary>
        /// <param name="msg"></param>
        void HandleUnionPropUpLevelResultMsg(SUnionPropUpLevelResultMsg1410 msg) {
            // Failed upgrades and ids missing from the list change nothing; on success only that
            // entry's level data is recomputed before TechnologyUpSuccess receives it.
            if (msg.result == true) {
                //某个科技等级发生变化了
                SingleTechnologyInfo theTechInfo =
                    allTheTechnologyInfo.Find(p => p.m_ID == msg.unionTechnologyInfo.technologyId);
                if (theTechInfo != null) {
                    theTechInfo.m_levelId = msg.unionTechnologyInfo.level;
                    theTechInfo.SetUpLevelData();
                    if (TechnologyUpSuccess != null) {
                        TechnologyUpSuccess(theTechInfo);
                    }
                }
            }
        }
        /// <summary>
        /// 发送灵脉请求的结果
        /// </summary>
        /// <param name="msg"></param>
        void HandleUnionTechnologyUpExp(SUnionTechnologyUpExp776 msg) {
            if (msg.result == true) {
                // Remaining studies are the config maximum plus the VIP bonus minus the server's
                // used count, floored at 0. With max 5 and bonus 2, a count of 3 gives 4, and a
                // count of 9 gives -2, stored as 0. The red point check and both refresh callbacks
                // run only on success.
                TheLeftStudyCounts = UnionConfigData.GetData().uniontechnical_times_Max + CTools.GetVipPrivilege().technology_number - msg.count;
                DragonVeinClickCount = msg.dragonCount;
                if (TheLeftStudyCounts <= 0) {
                    TheLeftStudyCounts = 0;
                }
                m_iMoudlePlay.LogicRedPoint.CheckUnionSmallActivityRedPoint();

                //界面刷新
                if (UnionContributeRefresh != null) {
                    UnionContributeRefresh(msg.type);
                }
                //公会贡献度也有变化
                if (m_aUnionLogic.theUnionTecRefresh != null) {
                    m_aUnionLogic.theUnionTecRefresh();
                }
            }
        }
        #endregion
        /// <summary>
        /// 检查科技的红点显示情况
        /// </summary>
        /// <returns></returns>
        public bool CheckTechnologyRedpoint() {
            //科技研习剩余0次的时候红点取消
            if (TheLeftStudyCounts <= 0) {
                return false;
            }
            return true;
        }
        public void CheckStudyRedPoint() {
            // Raises the red point at most once per instance, and only while the study UI is
            // unlocked and the player is in a union; IsShowedStudyRedPoint then blocks later
            // calls.
            if (m_iMoudlePlay.CheckUiOpenState(E_UIForType.UI_UnionTechStudy, -1, -1) == true && m_aUnionLogic.InUnion() == true) {
                if (IsShowedStudyRedPoint == false) {
                    IsShowedStudyRedPoint = true;
                    m_iMoudlePlay.LogicRedPoint.ChangeRedPointState(RedPointFunctionType.UnionTechStudy, true);
                }
            }
        }
        /// <summary>
        /// 科技数据从数据库初始化过来后，需要整理一下数据
        /// </summary>
        public void BuildingRefreshTechSkillInfos() {
            // Refreshes each non-null entry; before any 1408 message has filled the list the loop
            // does not run.
            int count = allTheTechnologyInfo.Count;
            for (int i = 0; i < count; i++) {
                if (allTheTechnologyInfo[i] != null) {
                    allTheTechnologyInfo[i].RefreshOpenAndStudyState();
                }
            }
        }
    }
}
