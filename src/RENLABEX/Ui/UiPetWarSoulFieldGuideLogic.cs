/*
 * Runs the war soul field guide window. Opening subscribes to the pet logic's field guide refresh
 * event. Once the designer prefab has loaded, a request for all historical pet war data is sent.
 * Each refresh raises EventRefreshUi again with the currently chosen guide type, so the view can
 * redraw. GetPetSoulFieldGuideSpriteListByType filters the pet logic's stored guide list by soul
 * type for the view. Close unsubscribes, so a closed window no longer reacts.
 */
using System.Collections.Generic;
using message;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Net;

namespace RENLABEX.Ui
{
    public class UiPetWarSoulFieldGuideLogic : UiFrameViewLogic
    {
        private const string const_StrDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/ui_Pet_GhostBookWindow.prefab";
        public const string const_StrPetSoulListModelPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_PetGhostWindow/GhostBookWindow_Model.prefab";

        public delegate void DelegateRefreshPetSoulFieldGuideUi(E_PetSoulFieldGuideType psType);
        /// <summary>
        /// Raised only while the window is shown; the view subscribes to it to redraw for the type
        /// passed in.
        /// </summary>
        public DelegateRefreshPetSoulFieldGuideUi EventRefreshUi;

        /// <summary>
        /// Guide type currently chosen; every refresh passes it back to the view.
        /// </summary>
        public E_PetSoulFieldGuideType m_ePetSoulFieldGuideType;

        private CMoudlePlay m_aMoudlePlay;
        public CMoudlePlay MoudlePlay
        {
            get { return m_aMoudlePlay; }
        }


        public UiPetWarSoulFieldGuideLogic(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        public override void Open()
        {
            AddNeedResources(const_StrDesigner, TUiResourceType.EUi);
            AddNeedResources(const_StrPetSoulListModelPath, TUiResourceType.EPanel);

            // The handler is added here and removed in Close, pairing one subscription with each
            // open and close.
            MoudlePlay.PetLogic.EventRefreshPetSoulFieldGuide += RefreshPetSoulFieldGuide;
            base.Open();
        }

        /// <summary>
        /// 武魂图鉴刷新数据;
        /// </summary>
        private void RefreshPetSoulFieldGuide()
        {
            // The pet logic event can fire while the window is hidden or before the view has
            // listeners, so both conditions are checked.
            if (IsShowing && EventRefreshUi != null)
            {
                EventRefreshUi(m_ePetSoulFieldGuideType);
            }
        }

        public override void InitLogic()
        {
            base.InitLogic();
        }

        public override void Close()
        {
            base.Close();
            MoudlePlay.PetLogic.EventRefreshPetSoulFieldGuide -= RefreshPetSoulFieldGuide;
        }

        public override void DesignerLoadFinish()
        {
            base.DesignerLoadFinish();
            // The data request is sent only after the designer prefab has finished loading.
            SendPetSoulFieldGuide();
        }

        public void SendPetSoulFieldGuide()
        {
            CRequestAllHistoryPetWarMsg2317 msgContent = new CRequestAllHistoryPetWarMsg2317();
            ATPackage.Instance.SendToServer(msgContent, MoudlePlay.Master.NetGame);
        }



        public List<CPetSoulSpriteInfo> GetPetSoulFieldGuideSpriteListByType(E_PetSoulFieldGuideType fgType)
        {
            // Always returns a list, which is empty when the pet logic has no guide data or the
            // type is unmatched. AllType returns the pet logic's own list instance rather than a
            // filtered copy. GlobalType keeps entries whose template soul type is 1, and SkillType
            // keeps those with soul type 2.
            List<CPetSoulSpriteInfo> resultSpriteInfoList = new List<CPetSoulSpriteInfo>();
            if (MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList == null)
            {
                return resultSpriteInfoList;
            }
            switch (fgType)
            {
                case E_PetSoulFieldGuideType.AllType:
                    resultSpriteInfoList = MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList;
                    break;
                case E_PetSoulFieldGuideType.GlobalType:
                    for (int i = 0; i < MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList.Count; i++)
                    {
                        if (MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList[i].PetSoulTempLate.nSoulType == 1)
                        {
                            resultSpriteInfoList.Add(MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList[i]);
                        }
                    }
                    break;
                case E_PetSoulFieldGuideType.SkillType:
                    for (int i = 0; i < MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList.Count; i++)
                    {
                        if (MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList[i].PetSoulTempLate.nSoulType == 2)
                        {
                            resultSpriteInfoList.Add(MoudlePlay.PetLogic.PetSoulFieldGuideSpriteInfoList[i]);
                        }
                    }
                    break;
                default:
                    break;
            }
            return resultSpriteInfoList;
        }
    }
}
