/*
 * Fills a talent description panel in one of three modes. SetData shows the current level text,
 * the next level text or the unlock conditions, and sets the title text and a title icon taken
 * from SourceData. The text modes add one content label from the logic's prefab path into the
 * table. The conditions mode adds one label per condition through UnLockConditionsLogic, marks
 * each as met or not, and clears IsUnLockConditions if any condition fails. Labels collect in
 * m_ltReleaseObj until Release removes them, so calling SetData twice without a Release adds more
 * labels.
 */
using RENLABEX.Data;
using RENLABEX.Ui;
using LiteExtra;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
///天赋内容说明
/// </summary>
public class UiTalentConditionDesPanel : NGUIPanelBase
{
    #region public Function

    public void SetData(TalentInfo talentInfo, UiTalentLogic.E_TalentDesType eDesType)
    {
        // The logic is cast again on each call; if it is null, or the table is missing, nothing is
        // shown.
        m_uiLogic = (UiTalentLogic)this.UiLogic;
        if (m_uiLogic != null && m_uiTable != null)
        {
            string content = null;
            GameObject aUiPanel = null;
            UILabel contentLabel = null;
            SourceData aSourceData = null;
            string titleValue = string.Empty;
            switch (eDesType)
            {
                case UiTalentLogic.E_TalentDesType.CurLevelDes:
                    // A talent at level 0 or below shows a fixed text instead of its own
                    // description.
                    if (talentInfo.nTalentLevel <= 0)
                    {
                        content = CTools.GetTextByStrID(90091231);
                    }
                   else
                   {
                       content = talentInfo.sDes;
                   }
                    // When the SourceData id is missing, aSourceData stays null and the title icon
                    // is left unchanged.
                    if (AData<SourceData>.Dict.ContainsKey(91201190))
                    {
                        aSourceData = AData<SourceData>.Dict[91201190];
                    }
                    titleValue = CTools.GetTextByStrID(90094586);
                    break;

                case UiTalentLogic.E_TalentDesType.NextLevelDes:
                    // A talent at max level shows a fixed text; otherwise the description of the
                    // next level is taken from the logic.
                    if (talentInfo.IsMaxLevel)
                    {
                        content = CTools.GetTextByStrID(90096462);
                    }
                    else if (m_uiLogic != null)
                    {
                        TalentInfo aNextTalentInfo = m_uiLogic.GetNextLevelTalentInfo(talentInfo);
                        content = aNextTalentInfo.sDes;
                    } 
                    else
                    {
                        content = talentInfo.sDes;
                    }
                    if (AData<SourceData>.Dict.ContainsKey(91201191))
                    {
                        aSourceData = AData<SourceData>.Dict[91201191];
                    }
                    titleValue = CTools.GetTextByStrID(90094587);
                    break;

                case UiTalentLogic.E_TalentDesType.LevelUnlockConditions:
                    // The conditions mode shows the red sprite and hides the blue one, and the
                    // text modes do the reverse below.
                    if (m_uiSpriteBlue != null)
                    {
                        m_uiSpriteBlue.gameObject.SetActive(false);
                    }
                    if (m_uiSpriteRed != null)
                    {
                        m_uiSpriteRed.gameObject.SetActive(true);
                    }
                    UnLockConditionsLogic(talentInfo);
                    if (AData<SourceData>.Dict.ContainsKey(91201192))
                    {
                        aSourceData = AData<SourceData>.Dict[91201192];
                    }
                    titleValue = CTools.GetTextByStrID(90094588);
                    break;

                default:
                    break;
            }

            if (m_uiTitleLabel != null)
            {
                m_uiTitleLabel.text = titleValue;
            }

            // The text modes add their single content label here; the conditions mode has already
            // added its labels.
            if (eDesType != UiTalentLogic.E_TalentDesType.LevelUnlockConditions)
            {
                if (m_uiSpriteBlue != null)
                {
                    m_uiSpriteBlue.gameObject.SetActive(true);
                }
                if (m_uiSpriteRed != null)
                {
                    m_uiSpriteRed.gameObject.SetActive(false);
                }

                // Empty or null content adds no label.
                if (!string.IsNullOrEmpty(content))
                {
                    aUiPanel = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strContentLableUiPath, m_uiTable.transform);
                    if (aUiPanel != null)
                    {
                        // Every added label is tracked, so Release can remove it.
                        m_ltReleaseObj.Add(aUiPanel);
                        contentLabel = aUiPanel.GetComponent<UILabel>();
                        if (contentLabel != null)
                        {
                            // The label is reset to white text with a zeroed local transform
                            // before its text is set.
                            contentLabel.color = Color.white;
                            contentLabel.transform.localPosition = Vector3.zero;
                            contentLabel.transform.localRotation = Quaternion.identity;
                            contentLabel.transform.localScale = Vector3.one;
                            contentLabel.text = content;
                        }
                        if (m_uiTable != null)
                        {
                            m_uiTable.Reposition();
                        }
                    }
                }
            }

            // The title icon is set only when the SourceData for the mode was found.
            if (m_uiSpriteTitle != null && aSourceData != null)
            {
                SetIcon(m_uiSpriteTitle, aSourceData);
            }
        }

    }

    /// <summary>
    /// 解锁条件逻辑
    /// </summary>
    private void UnLockConditionsLogic(TalentInfo info)
    {
        // nSize counts the conditions present, and each flag marks one that has not yet been
        // written. Each loop pass writes the first remaining flag in this order: level,
        // pre-talent, total points, honor. For example, with an unlock level of 10 and an honor
        // level of 2, nSize is 2: the first pass writes the level line and the second writes the
        // honor line.
        int nSize = 0;
        bool bIsLevel = false;
        bool bIsTalentPoint = false;
        bool bIsAllTalentPoint = false;
        bool bIsHonorLevel = false;
        if (info.nUnlockLevel > 0)
        {
            nSize++;
            bIsLevel = true;
        }
        // A pre-talent condition needs at least two entries, and entry 1 is the amount shown in
        // its text.
        if (info.sPreTalentConditions != null && info.sPreTalentConditions.Length > 1)
        {
            nSize++;
            bIsTalentPoint = true;
        }
        if (info.nNeedAllTalentPoint > 0)
        {
            nSize++;
            bIsAllTalentPoint = true;
        }

        if (info.nNeedHonorLevel > 0)
        {
            bIsHonorLevel = true;
            nSize++;
        }

        for (int i = 0; i < nSize; i++)
        {
            GameObject aUiPanel = m_uiLogic.AddPanelWithPath(m_uiLogic.m_strContentLableUiPath, m_uiTable.transform);
            if (aUiPanel != null)
            {
                m_ltReleaseObj.Add(aUiPanel);
                UILabel contentLabel = aUiPanel.GetComponent<UILabel>();
                if (contentLabel != null)
                {
                    // For a max-level talent, the labels are added but left empty and no condition
                    // is checked.
                    if (info.IsMaxLevel)
                    {
                        contentLabel.text = string.Empty;
                    }
                    else
                    {
                        contentLabel.transform.localPosition = Vector3.zero;
                        contentLabel.transform.localRotation = Quaternion.identity;
                        contentLabel.transform.localScale = Vector3.one;
                        bool bIsConditions = false;
                        string strValue = null;
                        if (bIsLevel)
                        {
                            int nID = 90090552;
                            strValue = CTools.GetTextByStrID(nID, CTools.GetPlayerLevelText(info.nUnlockLevel));
                            // bIsOpenLevel decides whether the level condition is shown as met.
                            bIsConditions = m_uiLogic.bIsOpenLevel(info);
                            bIsLevel = false;
                        }
                        else if (bIsTalentPoint)
                        {
                            TalentInfo aTalentInfo = m_uiLogic.GetPreTalentInfo(info);
                            // When the pre-talent info is not found, the text stays null but the
                            // condition is still checked.
                            if (aTalentInfo != null)
                            {
                                strValue = string.Format(CTools.GetTextByStrID(90090491), aTalentInfo.sTalentName, info.sPreTalentConditions[1]);
                            }
                            bIsConditions = m_uiLogic.bIsPreTalentPoint(info);
                            bIsTalentPoint = false;
                        }
                        else if (bIsAllTalentPoint)
                        {
                            // The Attack type uses one text id and every other type uses another;
                            // both are formatted with the required point total.
                            string strType = (info.eType == UiTalentLogic.E_TalentType.Attack) ? CTools.GetTextByStrID(90090492) : CTools.GetTextByStrID(90090493);
                            strValue = string.Format(strType, info.nNeedAllTalentPoint);
                            bIsConditions = m_uiLogic.bIsCurentTypeTalentPoint(info);
                            bIsAllTalentPoint = false;
                        }
                        else if (bIsHonorLevel)
                        {
                            bIsHonorLevel = false;
                            // A null logic counts as not met.
                            bIsConditions = m_uiLogic != null && m_uiLogic.MoudlePlay.HonorLogic.IsSatisfyHonorLevel(info.nNeedHonorLevel);
                            strValue = CTools.GetTextByStrID(90060898, HonorData.GetHonorParamByType(info.nNeedHonorLevel, HonorData.EHonorParamType.Stage));
                        }
                        // Any unmet condition clears the flag, and only Release sets it back to
                        // true.
                        if (!bIsConditions)
                        {
                            m_bIsUnLockConditions = false;
                        }

                        // The met flag is passed along with the text to build the label string.
                        contentLabel.text = ToolsForUI.GetTextByPlus(strValue, bIsConditions);
                    }
                }
            }
        }
        // The table is laid out once, after all condition labels are added.
        if (m_uiTable != null)
        {
            m_uiTable.Reposition();
        }
    }


    /// <summary>
    /// 是否满足解锁条件
    /// </summary>
    public bool IsUnLockConditions
    {
        get
        {
            // Stays true until a shown condition fails.
            return this.m_bIsUnLockConditions;
        }
    }

    public override void Release()
    {
        // Labels are removed through the logic, so nothing is removed while the logic is null.
        for (int i = 0; i < m_ltReleaseObj.Count; i++)
        {
            if (m_uiLogic != null && m_ltReleaseObj[i] != null)
            {
                m_uiLogic.RemovePanel(m_ltReleaseObj[i]);
            }
        }

        m_ltReleaseObj.Clear();
        // m_uiLogic is cleared here, and the next SetData casts it again.
        m_uiLogic = null;
        m_bIsUnLockConditions = true;
        base.Release();
    }

    #endregion

    #region public variable

    public UISprite m_uiSpriteBlue;

    public UISprite m_uiSpriteRed;

    public UITable m_uiTable;

    public UISprite m_uiSpriteTitle;

    public UILabel m_uiTitleLabel;

    #endregion


    UiTalentLogic m_uiLogic;

    /// <summary>
    /// Labels added by SetData, owned here until Release.
    /// </summary>
    List<GameObject> m_ltReleaseObj = new List<GameObject>();

    /// <summary>
    /// Starts true, and only a failed condition sets it to false.
    /// </summary>
    bool m_bIsUnLockConditions = true;
}
