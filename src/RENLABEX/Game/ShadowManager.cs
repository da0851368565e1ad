/*
 * Manages two shadow camera instances that it loads from Resources, keeps alive across scene loads
 * and switches between. LoadShadowInstance must run before the other public methods, because they
 * all use the objects, transforms and cameras it stores. Only the first instance gets a fixed
 * rotation and a replacement shader on its child camera at load time. SetShadow makes at most one
 * instance active. RefreshShadowTrs moves both instances to the same point. The two shader methods
 * clear the replacement shader on both cameras, or reapply it only to the camera of the second
 * instance.
 */
using RENLABEX.Engine;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RENLABEX.Game
{
    public class ShadowManager : Singleton<ShadowManager>
    {
        GameObject m_objShadowPbHeight;
        GameObject m_objShadowPbLow;

        Transform m_trsShadowPbHeight;
        Transform m_trsShadowPbLow;

        Camera m_cameraShadowPbHeight;
        Camera m_cameraShadowPbLow;

        #region Public
        /// <summary>
        /// Chooses which of the two instances SetShadow activates; None disables both.
        /// </summary>
        public enum E_ShdowType
        {
            None,
            Height,
            Low,
        }

        /// <summary>
        /// A value outside the three cases matches no branch, so both active states stay as they
        /// were.
        /// </summary>
        public void SetShadow(E_ShdowType eType)
        {
            switch (eType)
            {
                case E_ShdowType.None:
                    {
                        m_objShadowPbHeight.SetActive(false);
                        m_objShadowPbLow.SetActive(false);
                    }
                    break;
                case E_ShdowType.Low:
                    {
                        m_objShadowPbHeight.SetActive(false);
                        m_objShadowPbLow.SetActive(true);
                    }
                    break;
                case E_ShdowType.Height:
                    {
                        m_objShadowPbHeight.SetActive(true);
                        m_objShadowPbLow.SetActive(false);
                    }
                    break;
            }
        }
        public void RefreshShadowTrs(Vector3 v)
        {
            m_trsShadowPbHeight.position = v;
            m_trsShadowPbLow.position = v;

            m_trsShadowPbHeight.LookAt(v);
            m_trsShadowPbLow.LookAt(v);
        }
        /// <summary>
        /// The shader is loaded again on each call; with the RenderType tag, Unity renders each
        /// object with the shader's subshader whose RenderType matches and skips objects with no
        /// match.
        /// </summary>
        void _SetReplaceShadowShader(Camera c)
        {
            Shader s = Resources.Load("Shadow/ReplaceShdow") as Shader;
            c.SetReplacementShader(s, "RenderType");
        }
        public void LoadShadowInstance()
        {
            // The null checks make loading repeatable without duplicates; if the resource is
            // missing, the field stays null and a later call tries again.
            if (m_objShadowPbHeight == null)
            {
                UnityEngine.Object obj = Resources.Load("Shadow/ShadowCamera");
                if (obj != null)
                {
                    m_objShadowPbHeight = UnityEngine.Object.Instantiate(obj) as GameObject;
                    UnityEngine.Object.DontDestroyOnLoad(m_objShadowPbHeight);
                    m_trsShadowPbHeight = m_objShadowPbHeight.transform;

                    //设置阴影Camera的ReplaceMentShader;
                    Camera thisCamera = m_trsShadowPbHeight.GetComponentInChildren<Camera>();

                    // The camera under the Height object is stored in the Low camera field;
                    // ResetRplaceShadowShader and SetRplaceShadowShader depend on this pairing.
                    m_cameraShadowPbLow = thisCamera;

                    
                    _SetReplaceShadowShader(m_cameraShadowPbLow);

                    // The rotation comes from three constant Euler angles and is applied only to
                    // this first instance.
                    Vector3 v = new Vector3(PublicConst.SHADOWMAP_CANMERA_ROTATION_X, PublicConst.SHADOWMAP_CANMERA_ROTATION_Y, PublicConst.SHADOWMAP_CANMERA_ROTATION_Z);
                    Quaternion q = new Quaternion();
                    q.eulerAngles = v;
                    m_trsShadowPbHeight.rotation = q;
                }
            }

            if (m_objShadowPbLow == null)
            {
                UnityEngine.Object d = Resources.Load("Shadow/OtherShadowCamera");
                if (d != null)
                {
                    m_objShadowPbLow = UnityEngine.Object.Instantiate(d) as GameObject;
                    UnityEngine.Object.DontDestroyOnLoad(m_objShadowPbLow);
                    m_trsShadowPbLow = m_objShadowPbLow.transform;

                    // The camera under the Low object is stored in the Height camera field and
                    // gets no replacement shader at load.
                    m_cameraShadowPbHeight = m_objShadowPbLow.GetComponentInChildren<Camera>();
                }
            }
        }
        /// <summary>
        /// Both cameras must already be loaded, or these calls fail on null.
        /// </summary>
        public void ResetRplaceShadowShader()
        {
            m_cameraShadowPbLow.ResetReplacementShader();
            m_cameraShadowPbHeight.ResetReplacementShader();
        }
        public void SetRplaceShadowShader()
        {
            // This reapplies the shader only to the camera taken from the second instance.
            _SetReplaceShadowShader(m_cameraShadowPbHeight);
        }
        
        #endregion
    }
}
