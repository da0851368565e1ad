/*
 * Fills one row of a boss ranking list from a UnionBossManager.TheBossRankInfo record. SetData
 * hides the row's GameObject when given null. Otherwise it activates the row and writes seven
 * serialized labels: rank, formatted difficulty, boss name, percent, formatted time, union name
 * and top damage dealer. Every label write goes through SetUIlabel, which skips a null label or
 * null text. The sprite and texture helpers either resolve an asset from the SourceData table by
 * ID or take a path directly, then hand it to the base class's SetIcon or SetTexture.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionBossRankItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("名次")]
        private UILabel theCounts;
        [SerializeField]
        [Header("等级")]
        private UILabel theLevel;
        [SerializeField]
        [Header("名字")]
        private UILabel theName;
        [SerializeField]
        [Header("百分比")]
        private UILabel thePrecent;
        [SerializeField]
        [Header("时间")]
        private UILabel theTime;
        [SerializeField]
        [Header("公会名字")]
        private UILabel theUnionName;
        [SerializeField]
        [Header("最强输出")]
        private UILabel theMaxHurt_name;

        /*
		 * 通过UnionBossManager内部的TheBossRank类型来进行UI设置
		 */
        public void SetData(UnionBossManager.TheBossRankInfo _theInfo)
        {
            // A null record hides the whole row rather than clearing each label, so the labels
            // keep whatever text they last had.
            if(_theInfo!=null)
            {
                this.gameObject.SetActive(true);
                SetUIlabel(theCounts, _theInfo.theRank.ToString());//设置排名次序
                // The localized string fetched by ID from CTools is used as a format string, with
                // the difficulty value as its only argument.
                SetUIlabel(theLevel, string.Format(CTools.GetTextByStrID(90095734), _theInfo.CurUnionBossData.difficult));//设置等级
                SetUIlabel(theName, _theInfo.CurBossInfo.name);//设置boss名字
                // The percent is shown through plain ToString with a "%" suffix, for example a
                // value of 75 becomes "75%".
                SetUIlabel(thePrecent, _theInfo.thePrecent.ToString()+"%");//设置百分比
                SetUIlabel(theTime, CTools.Get00_00TimeFormat(_theInfo.theTime));//设置时间 日期格式
                SetUIlabel(theUnionName, _theInfo.theUnionName);//设置公会名字
                SetUIlabel(theMaxHurt_name, _theInfo.theMaxHurtName);//设置最强输出
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        //设置自己的UILabel 增加默认显示
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // An unassigned label or a null message is ignored, so the label keeps its previous
            // text, while an empty string does overwrite it.
            if(m_label!=null)
            {
                if(_msg!=null)
                {
                    m_label.text = _msg;
                }
                else
                {
                }
            }
            else
            {
            }
        }

        //配表直接获取头像 sprite类型
        private void SetUISprite(UISprite m_sprite,int sourceID)
        {
            if(m_sprite!=null)
            {
                // The int overload reads the SourceData entry twice more through the indexer and
                // forwards its SourcePath. Nothing is set when the entry or its path is null.
                if(SourceData.Dict[sourceID]!=null)
                {
                    if(SourceData.Dict[sourceID].SourcePath!=null)
                    {
                        SetIcon(m_sprite, SourceData.Dict[sourceID].SourcePath);
                    }
                    else
                    { 
                    }   
                }
                else
	 	        {
	 	        }
	 	        
            }
            else
	 	    {
	 	    }
        }

        //配表直接获取头像 sprite类型
        private void SetUISprite(UISprite m_sprite, string sourcePath)
        {
            if (m_sprite != null)
            {
                if (sourcePath != null)
                {
                    SetIcon(m_sprite, sourcePath);
                }
                else
                {
                }

            }
            else
            {
            }
        }

        //配表直接获取头像 Texture类型
        private void SetUITexture(UITexture m_texture, int soureID)
        {
            SourceData temp;
            // TryGetValue screens the ID. The entry is then fetched again through the indexer and
            // passed whole to SetTexture.
            if(SourceData.Dict.TryGetValue(soureID, out temp))
            {
                SetTexture(m_texture,SourceData.Dict[soureID]);
            }
            else
            {
            }
        }
    }

}
