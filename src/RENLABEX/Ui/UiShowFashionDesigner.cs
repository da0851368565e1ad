/*
 * Shows a fashion item as a 3D model with its name, in one of three cases. Init caches the logic
 * and the model anchor's starting rotation. ShowFinished builds the model, sets the name label and
 * hooks the close button. SetupRoleModel picks a wing model if the wing data has a nonzero
 * nSourceIntermId. Otherwise it picks a mount model if the item type is Mounts, and in every other
 * case the player's avatar. Each case first sets the anchor's scale, position and euler angles
 * from the preset vectors, then attaches the model through BomberUiManager. Release puts back the
 * cached rotation and destroys the models.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Engine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// 时装图片展示UI
    /// </summary>
    public class UiShowFashionDesigner : NGUIDesignerBase
    {
        [SerializeField, Tooltip("人物挂点")]
        public Transform m_trsRoleModel;

        [SerializeField, Tooltip("关闭按钮")]
        private GameObject m_uiBtnClose;

        [SerializeField, Tooltip("时装名字")]
        private UILabel m_uiShowFashionName;

        private CSpriteModel m_aSpriteModel;
        private CSpriteModel m_aSpriteShade;        //阴影模型
        private UiShowFashionLogic m_aUiLogic;

        /// <summary>
        /// Scale 95 is used for wing and player models. Mounts use 60.
        /// </summary>
        Vector3 v_RoleModelSize = new Vector3(95, 95, 95);
        Vector3 v_MountModelSize = new Vector3(60, 60, 60);

        /// <summary>
        /// The wing position applies only to wings. v_OtherModelPosition is shared by mounts and
        /// the player model.
        /// </summary>
        Vector3 v_WingModelPosition = new Vector3(115f, -60f, 0f);
        Vector3 v_OtherModelPosition = new Vector3(115, -249, 0);

        Vector3 v_WingModelPRotation = new Vector3(0, 0, 0);
        Vector3 v_MountsModelPRotation = new Vector3(0, -140, 0);
        Vector3 v_OtherModelRotation = new Vector3(0, 180, 0);
        /// <summary>
        /// World rotation of m_trsRoleModel as captured in Init. Release restores it.
        /// </summary>
        Quaternion aModelQuaternion = Quaternion.identity; 

        public override void Init()
        {
            m_aUiLogic = UiLogic as UiShowFashionLogic;
            if (m_trsRoleModel != null)
            {
                // Captured before SetupRoleModel changes the anchor's euler angles, so Release can
                // restore the starting rotation.
                aModelQuaternion = m_trsRoleModel.rotation;
            }
            base.Init();
        }

        public override void ShowFinished()
        {
            if (m_aUiLogic != null)
            {
                // The model is built before the name label. The label uses the item template's
                // name if there is one, otherwise the wing data's Name.
                SetupRoleModel();

                if (m_uiShowFashionName != null)
                {
                    if(m_aUiLogic.ItemTempLate != null)
                    {
                        m_uiShowFashionName.text = CTools.GetTextByStrID(m_aUiLogic.ItemTempLate.name_id);
                    }
                    else
                    {
                        m_uiShowFashionName.text = m_aUiLogic.WingTempData.Name;
                    }
                }

                if (m_uiBtnClose != null)
                {
                    UIEventListener.Get(m_uiBtnClose).onClick = OnClickMe;
                }
            }

            base.ShowFinished();
        }

        void OnClickMe(GameObject go)
        {
            this.UiLogic.Close();
        }

        private void SetupRoleModel()
        {
            if (m_aUiLogic != null && m_trsRoleModel != null)
            {
                //释放
                if (m_aSpriteModel != null)
                {
                    m_aSpriteModel.Destroy();
                    m_aSpriteModel = null;
                }

				// The wing case is checked first, so it wins even when ItemTempLate is also set.
				// The avatar lookup uses nSourceInterMinspeId, not the field tested here.
				if (m_aUiLogic.WingTempData != null && m_aUiLogic.WingTempData.nSourceIntermId != 0)
				{
					m_aSpriteModel = new CSpriteModel(null);
					m_trsRoleModel.localScale = v_RoleModelSize;
					m_trsRoleModel.localPosition = v_WingModelPosition;
                    m_trsRoleModel.localEulerAngles = v_WingModelPRotation;
					int aWingResId = m_aUiLogic.WingTempData.nSourceInterMinspeId;
					string aModelURL = string.Empty;
					AvatarData aAvatarData;
				    // If no avatar entry exists or ltGameMenuHigh is empty, aModelURL stays
				    // string.Empty. Create is still called with it.
				    if (Data.AvatarData.Dict.TryGetValue(aWingResId, out aAvatarData) &&
				        aAvatarData.ltGameMenuHigh.Count > 0)
				    {
				        aModelURL = aAvatarData.ltGameMenuHigh[0].SourcePath;
				    }
					// The persist type is set before Create.
					m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Persist;
					m_aSpriteModel.Create("wingmodel", aModelURL, true);
					BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsRoleModel);
				}
                else if (m_aUiLogic.ItemTempLate != null && (RENLABEX.Game.ItemType)m_aUiLogic.ItemTempLate.type == RENLABEX.Game.ItemType.Mounts)
                {
                    m_aSpriteModel = new CSpriteModel(null);
                    m_trsRoleModel.localScale = v_MountModelSize;
                    m_trsRoleModel.localPosition = v_OtherModelPosition;
                    m_trsRoleModel.localEulerAngles = v_MountsModelPRotation;
                    // para4 of a mount item is used as the MountBaseData key.
                    int mountsID = m_aUiLogic.ItemTempLate.para4;
                    MountBaseData aMountsTemp;
                    // If the mount id is not found, a CSpriteModel is still held but never created
                    // or attached. Release destroys it later.
                    if (MountBaseData.Dict.TryGetValue(mountsID, out aMountsTemp))
                    {
                        m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Persist;
                        m_aSpriteModel.Create("mountsmodel", aMountsTemp.modHD, true);
                        BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsRoleModel);
                    }
                }
                else
                {
                    //绑定
                    m_trsRoleModel.localScale = v_RoleModelSize;
                    m_trsRoleModel.localPosition = v_OtherModelPosition;
                    m_trsRoleModel.localEulerAngles = v_OtherModelRotation;
                    // The player model is built from the avatar data supplied by the logic, and
                    // its rotation is 180 degrees about Y.
                    m_aSpriteModel = CTools.LoadPlayerSpriteModel(CTools.E_SpriteModelType.UI, m_aUiLogic.InitTheAvatarData());
                    BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, m_trsRoleModel);
                }
			}
        }

        public override void Release()
        {
            if (m_trsRoleModel != null)
            {
                // Only the rotation is restored. Scale and position are set again by every
                // SetupRoleModel call.
                m_trsRoleModel.rotation = aModelQuaternion;
            }
            if (m_aSpriteModel != null)
            {
                m_aSpriteModel.Destroy();
                m_aSpriteModel = null;
            }

            if (m_aSpriteShade != null)
            {
                m_aSpriteShade.Destroy();
                m_aSpriteShade = null;
            }

            base.Release();
        }
    }
}
