/*
 * 砸蛋教化界面
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Data;
using RENLABEX.Engine;
using LiteExtra;

namespace RENLABEX.Ui
{
    /// <summary>
    /// Shows the big reward's model on the hook transform that matches its hook type. Init maps
    /// hook types to the serialized hooks and activates only the chosen hook. It then creates a
    /// sprite model from the SourceData path for the reward's ModelId and attaches it to that hook.
    /// Release destroys the model.
    /// </summary>
    public class UiSmashEggSubdueDesigner : NGUIDesignerBase
    {
        /// <summary>
        /// 挂点位置
        /// </summary>
        enum ModelHookType
        {
            /// <summary>
            /// A reward with None, or with any unmapped type, gets a null hook, and every hook is
            /// hidden.
            /// </summary>
            None = 0,

            Horse = 1,

            Fashion = 2,

            Weapon = 3,

            Pet = 4,

            Backacc = 5, //背饰

        }

        [UnityEngine.SerializeField]
        [UnityEngine.Header("时装模型挂点")]
        private UnityEngine.Transform m_uiRoleModelHookTs;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("武器模型挂点")]
        private UnityEngine.Transform m_uiWeaponModelHookTs;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("坐骑模型挂点")]
        private UnityEngine.Transform m_uiHorseModelHookTs;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("鬼宠模型挂点")]
        private UnityEngine.Transform m_uiPetModelHookTs;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("背饰模型挂点")]
        private UnityEngine.Transform m_uiBackAccModelHookTs;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("关闭按钮")]
        private UnityEngine.GameObject m_uiCloseBtn;

        [UnityEngine.SerializeField]
        [UnityEngine.Header("模型的名字")]
        private UILabel m_uiModelName;

        private UiSmashEggSubdueLogic m_Logic;

        /// <summary>
        /// Owned by this window: created in LoadModel, destroyed in ReleaseModel, which also runs
        /// before each new load.
        /// </summary>
        private CSpriteModel m_aSpriteModel;

        /// <summary>
        /// Rebuilt by InitModelHook; it must be filled before LoadModel reads it.
        /// </summary>
        private Dictionary<ModelHookType,Transform> dic_modelhook;

        #region UnityEngine

        public override void Init()
        {
            m_Logic = UiLogic as UiSmashEggSubdueLogic;

            // Must come before LoadModel, which looks up and toggles hooks in the dictionary.
            InitModelHook();

            ToolsForUI.AddClickEvent(m_uiCloseBtn, OnCloseBtnClick);

            LoadModel();

            base.Init();
        }

        public override void Release()
        {
            ReleaseModel();

            base.Release();
        }

        #endregion

        #region 逻辑

        /// <summary>
        /// 初始化 挂点位置
        /// </summary>
        private void InitModelHook()
        {
            // Clearing before re-adding keeps Dictionary.Add from throwing on existing keys if
            // Init runs again.
            if (dic_modelhook == null)
            {
                dic_modelhook = new Dictionary<ModelHookType, Transform>();
            }
            else
            {
                dic_modelhook.Clear();
            }

            dic_modelhook.Add(ModelHookType.Horse, m_uiHorseModelHookTs);
            dic_modelhook.Add(ModelHookType.Fashion, m_uiRoleModelHookTs);
            dic_modelhook.Add(ModelHookType.Weapon, m_uiWeaponModelHookTs);
            dic_modelhook.Add(ModelHookType.Pet, m_uiPetModelHookTs);
            dic_modelhook.Add(ModelHookType.Backacc, m_uiBackAccModelHookTs);
        }

        private void LoadModel()
        {
            ReleaseModel();

            // An unmapped HookType yields null, which SetHookVisible treats as matching no hook.
            Transform hookTs = dic_modelhook.ContainsKey((ModelHookType)m_Logic.bigRewardInfo.HookType) ? dic_modelhook[(ModelHookType)m_Logic.bigRewardInfo.HookType] : null;

            SetHookVisible(hookTs);

            SourceData sourceData;
            // No model is created when ModelId has no SourceData entry, though the hook has
            // already been shown.
            if (AData<SourceData>.Dict.TryGetValue(m_Logic.bigRewardInfo.ModelId, out sourceData))
            {
                m_aSpriteModel = new CSpriteModel(null);
                m_aSpriteModel.ResourcePersistType = ResourceManager.E_ResourcePersistType.Last;
                m_aSpriteModel.Create("warseasonmodel", sourceData.SourcePath);
                // Attached under hookTs, which can be null.
                BomberUiManager.Instance.Attach3DSpriteModel(UiLogic, m_aSpriteModel, hookTs);
            }
        }

        /// <summary>
        /// 设置挂点状态
        /// </summary>
        void SetHookVisible(Transform ts)
        {
            Dictionary<ModelHookType, Transform>.Enumerator enumerator = dic_modelhook.GetEnumerator();

            while (enumerator.MoveNext())
            {
                // Entries whose serialized transform is unassigned are skipped rather than
                // toggled.
                if (null != enumerator.Current.Value)
                {
                    // For example, HookType 3 selects the weapon hook: it is activated, and the
                    // horse, fashion, pet and back-accessory hooks are deactivated.
                    if (ts == enumerator.Current.Value)
                    {
                        ts.gameObject.SetActive(true);
                    }
                    else
                    {
                        enumerator.Current.Value.gameObject.SetActive(false);
                    }
                }
            }
        }


        private void ReleaseModel()
        {
            if (null != m_aSpriteModel)
            {
                m_aSpriteModel.Destroy();
                // Clearing the field makes a second ReleaseModel call do nothing.
                m_aSpriteModel = null;
            }
        }

        private void OnCloseBtnClick(GameObject go)
        {

        }

        #endregion

    }
}
