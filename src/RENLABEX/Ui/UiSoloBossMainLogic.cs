/*
 * Backs the time secret solo boss window. Open loads its main prefab plus the reward item and boss
 * model prefabs. The handlers map the help, add, challenge and unseal buttons onto calls to the
 * solo boss logic.
 */
using UnityEngine;
using message;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiSoloBossMainLogic : BomberUiLogicBase
    {
        const string const_strMainDesigner = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TimeSecretWindow/ui_TimeSecretWindow.prefab";
        public const string const_strRewardItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_commonItem/commonItem_SmallItemModel.prefab";
        public const string const_strMonsterItem = "Assets/Source_UI/UISource/Source_Prefab/package_ui_TimeSecretWindow/TimeSecretWindow_BossModel.prefab";
        CMoudlePlay m_iMoudlePlay;
        
        //进入副本 type 0：普通挑战; 1：解封
        public const int enterType = 0;
        public const int unsealType = 1;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public UiSoloBossMainLogic(CMoudlePlay _iMoudle)
            : base()
        {
            m_iMoudlePlay = _iMoudle;
        }

        public override void Open()
        {
            // Reopening while showing closes the window first, so Open always runs on a closed
            // window.
            if (IsShowing) { Close(); }
			
			AddNeedResources (const_strMainDesigner, TUiResourceType.EUi);
            AddNeedResources(const_strRewardItem, TUiResourceType.EPanel);
            AddNeedResources(const_strMonsterItem, TUiResourceType.EPanel);
            base.Open();
        }


        public override void Close() 
        {
            base.Close ();
		}

        public void OnBtnHelpClick()
        {
            MoudlePlay.UICommonExplainLogic.Open(95000168);
        }

        /// <summary>
        /// Challenge and unseal use the same EnterRoleBoss call and differ only in the type passed,
        /// enterType or unsealType.
        /// </summary>
        public void OnChallenge(int bossId)
        {
            MoudlePlay.LogicSoloBoss.EnterRoleBoss(bossId, enterType);
        }

        public void OnClickAdd()
        {
            MoudlePlay.LogicSoloBoss.CUiSoloBossTipsLogic.Open();
        }

        public void OnUnseal(int bossId)
        {
            MoudlePlay.LogicSoloBoss.EnterRoleBoss(bossId, unsealType);
        }
    }
}
