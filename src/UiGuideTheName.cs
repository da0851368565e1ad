/*
 * Registers each component in a static dictionary under its name, so other code can find anchors
 * by name, and keeps a follower object on its position. Registration runs in Start, OnEnable and
 * every Update. For a duplicate name, the component that registered last is kept, and it is
 * re-taken each frame. Update also moves m_objGuaDian onto this object's world position, then adds
 * the offset in local space.
 */
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;

/// <summary>
/// 引导的功能名
/// </summary>
public class UiGuideTheName : MonoBehaviour
{
    /// <summary>
    /// 相对挂点位置的偏移
    /// </summary>
    [SerializeField]
    [Tooltip("相对挂点位置的偏移")]
    private Vector3 m_v3Offset;

    /// <summary>
    /// 需要挂点在的GameObject（需要动态生成那种）
    /// </summary>
    public GameObject m_objGuaDian;

    /// <summary>
    /// 挂点名字(不能重名)
    /// </summary>
    [SerializeField]
    [Tooltip("挂点名字")]
    private string m_strName = string.Empty;

    void Start()
    {
        // An empty name skips registration, and a name already present is overwritten with this
        // component.
        if (m_strName != string.Empty && m_arrDictionary != null)
        {
            if (!m_arrDictionary.ContainsKey(m_strName))
            {
                m_arrDictionary.Add(m_strName, this);
            }
            else
            {
                m_arrDictionary[m_strName] = this;
            }

        }
    }

    void Update()
    {
        if (m_strName != string.Empty && m_arrDictionary != null)
        {
            if (!m_arrDictionary.ContainsKey(m_strName))
            {
                m_arrDictionary.Add(m_strName, this);
            }
            else
            {
                m_arrDictionary[m_strName] = this;
            }

        }
        if (m_objGuaDian != null)
        {
            // The world position is copied first, and the offset is then added in the follower's
            // parent space, so it is not rotated with this object.
            m_objGuaDian.transform.position = this.transform.position;
            m_objGuaDian.transform.localPosition += m_v3Offset;
        }
    }

    void OnEnable()
    {
        if (m_strName != string.Empty && m_arrDictionary != null)
        {
            if (!m_arrDictionary.ContainsKey(m_strName))
            {
                m_arrDictionary.Add(m_strName, this);
            }
            else
            {
                m_arrDictionary[m_strName] = this;
            }

        }
    }

    /// <summary>
    /// One static, public map is shared by all instances, keyed by anchor name.
    /// </summary>
    public static Dictionary<string, UiGuideTheName> m_arrDictionary = new Dictionary<string, UiGuideTheName>();

}
