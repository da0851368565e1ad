/*
 * Shows one extra-property block of a medal: a title that depends on whether the block is the
 * current one, a condition text taken from the personal or union data by bag type, a count line,
 * and one row per extra property. SetData loads rows into the table, and only Release removes
 * them.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using RENLABEX.Ui;

/// <summary>
/// Ui medal extra property item panel.
/// 额外属性预览
/// </summary>
public class UiMedalExtraPropertyItemPanel : UiItemCommonPanelBase 
{
    [SerializeField, Header("标题")]
    UILabel mExtraTitle;

    [SerializeField, Header("条件说明")]
    UILabel mLimitDes;

    [SerializeField, Header("条件数量")]
    UILabel mLimitNum;

    [SerializeField, Header("属性table")]
    public UITable mPropertyTable;

    List<UiMedalPropertyItemPanel> ltPropertyItem;

    public override void Release()
    {
        if (ltPropertyItem != null)
        {
            for (int i = 0; i < ltPropertyItem.Count; i++)
            {
                ltPropertyItem[i].Release();
                base.UiLogic.RemovePanel(ltPropertyItem[i].gameObject);
            }
            ltPropertyItem.Clear();
        }

        base.Release();
    }

    /// <summary>
    /// A null info leaves every widget untouched.
    /// </summary>
    public void SetData(CExtraPropertyInfo _info,bool _bCur,MedalType _eMedalType)
    {

        if (_info != null)
        {
            

            if (mExtraTitle != null)
            {
                mExtraTitle.text = _bCur ? CTools.GetTextByStrID(90098889) : CTools.GetTextByStrID(90098890);
            }
            if (mLimitDes != null)
            {
                // The condition text comes from the data that matches the bag type. Any other bag
                // type, or missing data, leaves the label's previous text.
                if(_eMedalType == MedalType.Medal)
                {
                    if (_info.oExtraPropertyData != null)
                    {
                        mLimitDes.text = CTools.GetTextByStrID(_info.oExtraPropertyData.property_des.iId);
                    }
                }
                else if(_eMedalType == MedalType.UnionMedal)
                {
                    if (_info.oUnionExtraPropertyData != null)
                    {
                        mLimitDes.text = CTools.GetTextByStrID(_info.oUnionExtraPropertyData.property_des.iId);
                    }
                }
                
            }

            if (mLimitNum != null)
            {
                // The two ExtraRankValue numbers choose between two text formats, and both formats
                // receive the same pair. For example, 3 and 5 use the second format, while 5 and 5
                // use the first.
                if (_info.ExtraRankValue.nID >= _info.ExtraRankValue.nValue)
                {
                    mLimitNum.text = CTools.GetTextByStrID(90098963, _info.ExtraRankValue.nID, _info.ExtraRankValue.nValue);
                }
                else
                {
                    mLimitNum.text = CTools.GetTextByStrID(90098964, _info.ExtraRankValue.nID, _info.ExtraRankValue.nValue);
                }
            }

            if(mPropertyTable != null)
            {
                if(_info.dic_ExtraProperty != null)
                {
                    // Each dictionary entry becomes one row, with the key as id and the value as
                    // value. Rows are only added here, so a reused panel needs Release before the
                    // next SetData.
                    foreach(KeyValuePair<int, int> _p in _info.dic_ExtraProperty)
                    {
                        UiMedalPropertyItemPanel _panel = LoadItem<UiMedalPropertyItemPanel>("Assets/Source_UI/UISource/Source_Prefab/package_ui_RoleInfoWindow/XunZhangWindow_PropertyModel.prefab", mPropertyTable.transform);
                        if (_panel != null)
                        {
                            if(ltPropertyItem == null)
                            {
                                ltPropertyItem = new List<UiMedalPropertyItemPanel>();
                            }
                            ltPropertyItem.Add(_panel);
                            _panel.SetData(_p.Key, _p.Value);
                        }
                    }
                }
                // Reposition runs even when there are no entries, so the table lays out whatever
                // rows it holds.
                mPropertyTable.Reposition();
            }
        }
    }

    /// <summary>
    /// Loads a prefab under ts with zero local position and unit scale and returns its T component.
    /// Returns default(T) when the load fails or the component is absent.
    /// </summary>
    T LoadItem<T>(string _strpath, Transform ts)
    {
        
        T _t = default(T);

        GameObject obj = base.UiLogic.AddPanelWithPath(
                _strpath,
                ts
                );

        if (obj != null)
        {
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            _t = obj.GetComponent<T>();
        }

        return _t;
    }
}
