/*
 * Newbie guide system. GuideItemBase is an anchor that attaches to one UI at a time. GuideManager
 * is a scene-persistent singleton: RunScript stores a script and loads the guide window prefab.
 * When loading finishes, it instantiates the window and passes the script to its cached anchor.
 * StopGuide clears the pending script, detaches and hides the anchor, destroys the window and
 * releases the prefab.
 */
using System;
using UnityEngine;
using RENLABEX.Ui;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    #region UI指引锚点
    public class GuideItemBase : MonoBehaviour
    {
        /// <summary>
        /// The UI this anchor is attached to, or null when detached.
        /// </summary>
        BomberUiLogicBase _ui;
        /// <summary>
        /// 基类不允许实现。子类可选实现。执行指引
        /// </summary>
        public virtual bool RunScript(string script, GameObject guide)
        {
            return false;
        }

        public void AttachToUI(BomberUiLogicBase ui)
        {
            // Any previous UI is detached first, so an anchor is attached to at most one UI.
            if (_ui != null)
            {
                _ui.DetachGuide();
            }

            _ui = ui;
            _ui.AttachGuide(this);
        }

        public void DetachFromUI()
        {
            if (_ui != null)
            {
                _ui.DetachGuide();
                _ui = null;
            }
        }
    }
    #endregion

    #region 指引管理器
    /// <summary>
    /// 指引的管理器。
    /// 1、执行指引脚本
    /// 2、指引脚本执行的结果通过 EventCallback 抛出
    /// </summary>
    public class GuideManager : MonoBehaviour
    {
        const string const_strGreenhandWindowPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_GreenhandWindow/ui_GreenhandWindow.prefab";
        static GuideManager _instance;
        /// <summary>
        /// Holds the most recently awakened GuideManager, and stays null until Awake runs.
        /// </summary>
        public static GuideManager Instance { get { return _instance; } }

        [SerializeField]
        GuideItemBase _cache;
        [SerializeField, Header("指引的默认挂点")]
        Transform _guideRoot;

        string _script;
        GameObject _guideInstance;

        void Awake()
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }

        /// <summary>
        /// 执行脚本
        /// </summary>
        public void RunScript(string script)
        {
            // The script is stored rather than passed along, so a StopGuide before loading
            // finishes can cancel it.
            _script = script;
            ResourceManager.Instance.LoadResource(const_strGreenhandWindowPath,
                ResourceManager.E_ResourcePersistType.PersistOverSceneAutoRelease,
                OnLoaded);
        }

        void OnLoaded(string strPath, UnityEngine.Object obj)
        {
            // A null script here means StopGuide ran, or the script was already used, before the
            // load finished.
            if (string.IsNullOrEmpty(_script))
            {
                return;
            }
            // Only one guide window exists at a time; a new run replaces the old one.
            if (_guideInstance != null)
                Destroy(_guideInstance);
            _guideInstance = Instantiate(obj) as GameObject;

            _cache.gameObject.SetActive(true);
            _cache.RunScript(_script, _guideInstance);

            // Clearing the script keeps a repeated load callback from running it twice.
            _script = null;
        }

        public void StopGuide()
        {
            _script = null;
            _cache.DetachFromUI();
            // Returns the anchor to the default mount point, because attaching to a UI may have
            // reparented it.
            _cache.transform.parent = _guideRoot;
            _cache.gameObject.SetActive(false);
            if (_guideInstance != null)
                Destroy(_guideInstance);
            ResourceManager.Instance.ReleaseResource(const_strGreenhandWindowPath);
        }
    }
    #endregion
}
