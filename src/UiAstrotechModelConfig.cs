/*
 * Drives the astrotech model's effects: a main animator, layered level effects, and door animators
 * with matching mesh materials. Door numbers arrive as 1-based dictionary keys or as
 * DoorInfo.nType, and are turned into 0-based array slots. Most state methods read the current
 * level through the logic given to SetUiLogic, then look up that level's AstrotechData row to
 * compare each door's level with its cap. The door materials share m_arrUV: SetDoorLevel sets each
 * door's vertical texture offset from its progress, while Update scrolls the horizontal offset
 * over a repeating time window.
 */
using UnityEngine;
using System.Collections.Generic;

using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX.Ui;
using LiteExtra;

public class UiAstrotechModelConfig : MonoBehaviour
{
    [SerializeField]
    [Header("两仪Ani")]
    protected Animator m_MainAni;

    [SerializeField]
    [Header("两仪级别组(级别越高显示的层越多)")]
    protected Transform[] m_arrAstrotechLevel;

    [SerializeField]
    [Header("八门Ani(保证顺序)")]
    protected Animator[] m_arrEightDoorAni;

    [SerializeField]
    [Header("八门材质obj(保证顺序)")]
    protected MeshRenderer[] m_arrEightDoorObj;

    const string StateMainAniDefault = "Effect_LevelUp_Ani_default";        //默认
    const string StateMainAniShou = "Effect_LevelUp_Ani_shou";              //守
    const string StateMainAniJihuo = "Effect_LevelUp_Ani_jihuo";            //激活

    const string StateDoorAniDefault = "Effect_bagua_Ani_default";          //默认
    const string StateDoorAniShou = "Effect_bagua_Ani_shou";                //守
    const string StateDoorAniFang = "Effect_bagua_Ani_Fang";                //放
    const string StateDoorAniJihuo = "Effect_bagua_Ani_jihuo";              //激活
    const string StateDoorAniAddExp = "Effect_bagua_Ani_default_levelup";   //添加经验值

    const string TriggerDefault = "leveluptodefault";
    const string TriggerJihuo = "leveluptojihuo";
    const string TriggerLevelUp = "defaulttolevelup";

    const float fOffsetYMin = 0.11f;
    const float fOffsetYMax = -0.03f;
    const float offsetX = 0f;
    const float offsetY = 0.11f;

    /// <summary>
    /// Holds one texture offset per door. Awake starts each one at x 0 and y 0.11, which equals
    /// fOffsetYMin, the zero-progress position.
    /// </summary>
    Vector2[] m_arrUV = new Vector2[8];

    private UiAstrotechLogic m_iLogic;

    /// <summary>
    /// These are the bounds of the current scroll window in CTools.TickCount units. nCurrTC at 0
    /// means no window is running.
    /// </summary>
    private int nMinTC;
    private int nCurrTC;
    private int nMaxTC;

    void Awake()
    {
        for (int i = 0; i < m_arrUV.Length; i++)
        {
            m_arrUV[i].x = offsetX;
            m_arrUV[i].y = offsetY;
        }
    }

    void Update()
    {
        RefreshDoorLevelUV();
    }

    /// <summary>
    /// Must be called before SetDoorLevel, the door state methods and SetAstrotechEffectLevel,
    /// because they all read the current level through this logic.
    /// </summary>
    public void SetUiLogic(UiAstrotechLogic iLogic)
    {
        m_iLogic = iLogic;
    }

    /// <summary>
    /// 播放 主界面默认动画
    /// </summary>
    public void PlayMainDefault()
    {
        if (m_MainAni != null)
        {
            m_MainAni.Play(StateMainAniDefault);
        }
    }

    /// <summary>
    /// 播放 主界面守动画
    /// </summary>
    public void PlayMainShou()
    {
        if (m_MainAni != null)
        {
            m_MainAni.Play(StateMainAniShou);
        }
    }

    /// <summary>
    /// 播放 主界面激活动画
    /// </summary>
    public void PlayMainJihuo()
    {
        if (m_MainAni != null)
        {
            m_MainAni.Play(StateMainAniJihuo);
        }
    }

    /// <summary>
    /// 播放 八门默认动画
    /// </summary>
    public void PlayDoorAniDefault(int idx)
    {
        // Each door method ignores indexes outside the animator array, so a bad door number does
        // nothing.
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].Play(StateDoorAniDefault);
        }
    }

    /// <summary>
    /// 播放 八门守动画
    /// </summary>
    public void PlayDoorAniShou(int idx)
    {
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].Play(StateDoorAniShou);
        }
    }

    /// <summary>
    /// 播放 八门放
    /// </summary>
    /// <param name="idx"></param>
    public void PlayDoorAniFang(int idx)
    {
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].Play(StateDoorAniFang);
        }
    }

    /// <summary>
    /// 播放 八门激活动画
    /// </summary>
    public void PlayDoorAniJihuo(int idx)
    {
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].Play(StateDoorAniJihuo);
        }
    }

    /// <summary>
    /// 播放 八门升级动画
    /// </summary>
    public void PlayDoorAniAddExp(int idx)
    {
        // Fires the level-up trigger so the animator runs its transition, instead of jumping to a
        // state with Play.
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].SetTrigger(TriggerLevelUp);
        }
    }

    public void DoorAniSetTrigger(int idx, string name)
    {
        if (m_arrEightDoorAni != null && idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            m_arrEightDoorAni[idx].SetTrigger(name);
        }
    }

    public void ShowDoor(Dictionary<int, DoorInfo> dicDoorInfo)
    {
        // All door objects are hidden first, so only doors present in the dictionary end up
        // visible. Keys outside 1 to the array length are ignored.
        for (int i = 0; i < m_arrEightDoorAni.Length; i++)
        {
            m_arrEightDoorAni[i].transform.gameObject.SetActive(false);
        }

        foreach (KeyValuePair<int, DoorInfo> kvp in dicDoorInfo)
        {
            int idx = kvp.Key - 1;
            if (idx >= 0 && idx < m_arrEightDoorAni.Length)
            {
                m_arrEightDoorAni[idx].transform.gameObject.SetActive(true);
            }
        }
    }

    public void SetDoorLevel(DoorInfo doorInfo)
    {
        if (doorInfo == null)
        {
            return;
        }

        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
        if (info == null)
        {
            return;
        }

        AstrotechData data;
        // Rows are keyed by a fixed base plus the level. The previous level's row gives the cap
        // where the current progress range starts.
        int ID = 96000000 + info.iBase.nLevel;

        bool result = AData<AstrotechData>.Dict.TryGetValue(ID, out data);

        AstrotechData dataLast;
        int IDLast = 96000000 + info.iBase.nLevel -1;

        bool resultLast = AData<AstrotechData>.Dict.TryGetValue(IDLast, out dataLast);
        

        int idx = doorInfo.nType - 1;

        if (idx >= 0 && idx < m_arrEightDoorAni.Length)
        {
            int nLastMax = 0;
            if (resultLast && dataLast.m_dicNeedMaxLevel != null && dataLast.m_dicNeedMaxLevel.ContainsKey(doorInfo.nType))
            {
                nLastMax = dataLast.m_dicNeedMaxLevel[doorInfo.nType];
            }

            int nMax = 0;

            if (result && data.m_dicNeedMaxLevel != null && data.m_dicNeedMaxLevel.ContainsKey(doorInfo.nType))
            {
                // nMax is the width of this level's range for the door type, not the cap itself.
                nMax = data.m_dicNeedMaxLevel[doorInfo.nType] - nLastMax;
            }

            float offsetY = 1f;
            if (nMax > 0)
            {
                // Example: previous cap 10, current cap 30 and door level 20 give nMax 20 and
                // progress (20 - 10) / 20 = 0.5, so y = Lerp(0.11, -0.03, 0.5) = 0.04. With no
                // usable range, progress is 1 and y is -0.03. Mathf.Lerp clamps its input, so
                // levels past the cap also stay at -0.03.
                offsetY = (float)(doorInfo.nLevel - nLastMax) / (float)nMax;
            }

            m_arrUV[idx].y = Mathf.Lerp(fOffsetYMin, fOffsetYMax, offsetY);
            // sharedMaterial changes the material asset itself, so any renderer using the same
            // material also shows this offset.
            m_arrEightDoorObj[idx].sharedMaterial.SetTextureOffset("_MainTex", m_arrUV[idx]);
        }
    }

    /// <summary>
    /// 设置八门激活状态
    /// </summary>
    public void SetDoorActivateTrigger(DoorInfo doorInfo)
    {
        #region 门类型设置特效状态

        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;

        AstrotechData data;
        int ID = 96000000 + info.iBase.nLevel;
        if (AData<AstrotechData>.Dict.TryGetValue(ID, out data))
        {
            int idx = doorInfo.nType - 1;

            // A door below its cap for the current level is sent toward the default state, and a
            // door at or above the cap toward the activated state. Triggers let the animator
            // transition, while SetDoorActivate below plays the state at once.
            if (idx >= 0 && idx < m_arrEightDoorAni.Length && data.m_dicNeedMaxLevel != null && data.m_dicNeedMaxLevel.ContainsKey(doorInfo.nType))
            {
                if (doorInfo.nLevel < data.m_dicNeedMaxLevel[doorInfo.nType])
                {
                    DoorAniSetTrigger(idx, TriggerDefault);
                }
                else
                {
                    DoorAniSetTrigger(idx, TriggerJihuo);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 设置八门激活状态
    /// </summary>
    public void SetDoorActivate(DoorInfo doorInfo)
    {
        #region 门类型设置特效状态

        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;

        AstrotechData data;
        int ID = 96000000 + info.iBase.nLevel;
        // Without a data row for the current level, no door animation changes.
        if (AData<AstrotechData>.Dict.TryGetValue(ID, out data))
        {
            int idx = doorInfo.nType - 1;

            if (idx >= 0 && idx < m_arrEightDoorAni.Length && data.m_dicNeedMaxLevel != null && data.m_dicNeedMaxLevel.ContainsKey(doorInfo.nType))
            {
                if (doorInfo.nLevel < data.m_dicNeedMaxLevel[doorInfo.nType])
                {
                    PlayDoorAniDefault(idx);
                }
                else
                {
                    PlayDoorAniJihuo(idx);
                }
            }
        }

        #endregion
    }

    public void SetDoorShou(Dictionary<int, DoorInfo> dicDoorInfo)
    {
        #region 门类型设置特效状态

        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;

        AstrotechData data;
        int ID = 96000000 + info.iBase.nLevel;
        // The level's row serves only as a gate here. If the row is missing, no door plays
        // StateDoorAniShou.
        if (AData<AstrotechData>.Dict.TryGetValue(ID, out data))
        {
            foreach (KeyValuePair<int, DoorInfo> kvp in dicDoorInfo)
            {
                int idx = kvp.Key - 1;
                if (idx >= 0 && idx < m_arrEightDoorAni.Length)
                {
                    PlayDoorAniShou(idx);
                }
            }
        }

        #endregion
    }

    public void SetDoorFang(Dictionary<int, DoorInfo> dicDoorInfo)
    {
        #region 门类型设置特效状态

        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;

        AstrotechData data;
        int ID = 96000000 + info.iBase.nLevel;
        // Uses the same gate as SetDoorShou, then every listed door plays StateDoorAniFang.
        if (AData<AstrotechData>.Dict.TryGetValue(ID, out data))
        {
            foreach (KeyValuePair<int, DoorInfo> kvp in dicDoorInfo)
            {
                int idx = kvp.Key - 1;
                if (idx >= 0 && idx < m_arrEightDoorAni.Length)
                {
                    PlayDoorAniFang(idx);
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// 设置两仪特效等级
    /// </summary>
    public void SetAstrotechEffectLevel()
    {
        CAstrotechInfo info = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
        if (info == null)
        {
            return;
        }

        AstrotechData data;
        int ID = 96000000 + info.iBase.nLevel;
        if (AData<AstrotechData>.Dict.TryGetValue(ID, out data))
        {
            // The layers are left as they are when the row asks for more layers than exist.
            // Example: with five layers and nEffectLevel 3, layers 0 to 2 turn on and layers 3 and
            // 4 turn off.
            if (m_arrAstrotechLevel != null && m_arrAstrotechLevel.Length > 0 && data.nEffectLevel <= m_arrAstrotechLevel.Length)
            {
                for (int i = 0; i < m_arrAstrotechLevel.Length; i++)
                {
                    if (i < data.nEffectLevel)
                    {
                        if (m_arrAstrotechLevel[i] != null)
                        {
                            m_arrAstrotechLevel[i].gameObject.SetActive(true);
                        }
                    }
                    else
                    {
                        if (m_arrAstrotechLevel[i] != null)
                        {
                            m_arrAstrotechLevel[i].gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public void RefreshDoorLevelUV()
    {
        if (m_arrEightDoorObj == null)
        {
            return;
        }

        // Opens a new window 10000 ticks long, both on the first call and after each reset.
        if (nCurrTC == 0)
        {
            nMinTC = CTools.TickCount();
            nCurrTC = CTools.TickCount();
            nMaxTC = nCurrTC + 10000;
        }

        nCurrTC = CTools.TickCount();

        for (int i = 0; i < m_arrEightDoorObj.Length; i++)
        {
            if (m_arrEightDoorObj[i] != null)
            {
                // fPer runs from 0 to 1 across the window; for example, 2500 ticks in gives 0.25.
                // The x offset therefore scrolls from 0 to 1 while the y offset from SetDoorLevel
                // is kept.
                float fPer = (float)(nCurrTC - nMinTC) / (nMaxTC - nMinTC);

                m_arrUV[i].x = Mathf.Lerp(0, 1, fPer);

                m_arrEightDoorObj[i].sharedMaterial.SetTextureOffset("_MainTex", m_arrUV[i]);
            }
        }

        // Resetting to 0 makes the next frame open a fresh window, so the scroll repeats from x 0.
        if (nCurrTC >= nMaxTC)
        {
            nCurrTC = 0;
        }
    }
}
