/*
 * Fills one row of the sign-up info list for a territory: name, type, capture state, and sign-up
 * count against the maximum. SetData stores the territory info, which the detail button and the
 * refresh handler read later, so SetData must run before either is triggered. Init subscribes the
 * refresh handler to the sign-detail refresh event, and Release unsubscribes it.
 */
using RENLABEX.Game;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiUnionSignUpInfoItemPanel:NGUIPanelBase
    {
        #region OUT EXPORT VAR
        [SerializeField] [Tooltip("领地名字")] public UILabel m_uiLableTerritoyName;
        [SerializeField] [Tooltip("类型")] public UILabel m_uiLableType;
        [SerializeField] [Tooltip("状态")] public UILabel m_uiLableState;
        [SerializeField] [Tooltip("报名人数")] public UILabel m_uiLableSignPeopleNum;
        [SerializeField] [Tooltip("详细按钮")] public GameObject m_uiDetailBtn;
        #endregion
        private UiUnionDragonVeinSignUpInfoLogic m_iLogic;
        private CUnionTerritoyInfo m_UnionTerritoyInfo;
        public override void Init()
        {
            m_iLogic = UiLogic as UiUnionDragonVeinSignUpInfoLogic;
            m_iLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshSignDetailInfo += RefreshSignPeopleNum;
            m_uiDetailBtn.AddClickEvent(OnClickDetailBtn);
            base.Init();
        }


        public override void Release()
        {
            m_iLogic.MoudlePlay.LogicUnionDragonVein.EventRefreshSignDetailInfo -= RefreshSignPeopleNum;
            base.Release();
        }
        public void SetData(CUnionTerritoyInfo aUnionTerritoyInfo)
        {
            m_UnionTerritoyInfo = aUnionTerritoyInfo;
            m_uiLableTerritoyName.text = CTools.GetTextByStrID(aUnionTerritoyInfo.TerritoryData.Name);
            m_uiLableType.text = CTools.GetTextByStrID(aUnionTerritoyInfo.GetDragonVeinConfigData.typename);
            // Only these two states write the state label; for any other state it keeps its
            // previous text.
            if (aUnionTerritoyInfo.state == E_DragonVeinTerritoryCaptureStatus.e_DragonVeinTerritoryCaptureStatus_PlayerNoFull)
            {
                m_uiLableState.text = CTools.GetTextByStrID(90162296,aUnionTerritoyInfo.state);
            }
            if (aUnionTerritoyInfo.state == E_DragonVeinTerritoryCaptureStatus.e_DragonVeinTerritoryCaptureStatus_PlayerFullButLeader)
            {
                m_uiLableState.text = CTools.GetTextByStrID(90162297,aUnionTerritoyInfo.state);
            }
            // Text 90162298 is formatted with the current count and the config's promax.
            m_uiLableSignPeopleNum.text = CTools.GetTextByStrID(90162298, aUnionTerritoyInfo.currBattleNum,
                aUnionTerritoyInfo.GetDragonVeinConfigData.promax);

        }

        public void OnClickDetailBtn(GameObject go)
        {
            // Requests details for the capture id of the territory stored by SetData.
            m_iLogic.SendRequestDragonBattleDetailMsgToServer(m_UnionTerritoyInfo.captureId);
        }
        public void RefreshSignPeopleNum()
        {
            // Rebuilds from the stored territory object, so it reflects changes made to that same
            // object in place.
            m_uiLableSignPeopleNum.text = CTools.GetTextByStrID(90162298, m_UnionTerritoyInfo.currBattleNum,
                m_UnionTerritoyInfo.GetDragonVeinConfigData.promax);
        }
    }
}
