/*
 * Shows one member's damage row for the union boss result list: rank, name, damage and, for ranks
 * 1 to 3, a medal sprite. Given a member record, SetData shows the content group, hides the notice
 * label and fills the fields. Given a null record, it switches the row to the notice mode only if
 * a name is supplied, and otherwise returns without changing anything. The string overload of
 * SetData fills only name and damage and hides the rank label. It leaves the notice, the content
 * group and the medal as earlier calls set them. Labels are written through the same null-tolerant
 * helper used by the rank item panel.
 */
using UnityEngine;
using LiteExtra;
using RENLABEX.Data;
using RENLABEX.Game;
using RENLABEX;
namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiUnionBossResultItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("名次")]
        private UILabel theCounts;
        [SerializeField]
        [Header("名字")]
        private UILabel theName;
        [SerializeField]
        [Header("伤害值")]
        private UILabel theHurt;
        [SerializeField]
        [Header("名次图片")]
        private UISprite theCounts_sprite;

        /*
		 * 通过UnionBossManager内部的CUnionBossMemberActInfo类型来进行UI设置
		 */
        public void SetData(UnionBossManager.CUnionBossMemberActInfo _info,int _rank,bool isShowRank=true,string _theName=null)
        {
            // With a null record and no name, the row is left exactly as it was. With a name,
            // SetTheInfoShow(false) shows the notice and hides the other content.
            if(_info==null)
            {
                if(_theName!=null)
                {
                    SetTheInfoShow(false, _theName);
                }
                return;
            }
            SetTheInfoShow(true);
            if(theCounts!=null)
            {
                // With isShowRank true, the number label appears only above rank 3. For example,
                // rank 2 hides it so the medal sprite stands in, and rank 4 shows "4". With
                // isShowRank false, it is always hidden.
                if(isShowRank)
                {
                    ToolsForUI.FastSetActive(theCounts, _rank > 3);
                }
                else
                {
                    ToolsForUI.FastSetActive(theCounts, isShowRank);
	 	        }
	 	        
            }
            SetTheIconShow(_rank);//设置图标
            // The rank text is written even when its label is hidden, so the label is already
            // correct if it is shown later.
            SetUIlabel(theCounts, _rank.ToString());//设置排名次序
            SetUIlabel(theName, _info.m_sName);//设置名字
            SetUIlabel(theHurt, _info.m_iAtcVal.ToString());//设置伤害值
        }

        /// <summary>
        /// 设置自己的数据 用于没有显示公会名次的item情况
        /// </summary>
        /// <param name="str_theName"></param>
        /// <param name="str_theHurt"></param>
        public void SetData(string str_theName,string str_theHurt)
        {
            // The given strings are used as they are. Rank, medal and notice state are not reset
            // here.
            if (theCounts != null)
            {
                ToolsForUI.FastSetActive(theCounts, false);
            }
            SetUIlabel(theName, str_theName);//设置名字
            SetUIlabel(theHurt, str_theHurt);//设置伤害值
        }

        [SerializeField]
        [Header("已经参加提示")]
        private UILabel thehaveGetNotice;
        [SerializeField]
        [Header("其余显示相关父节点")]
        private GameObject theOtherShow_obj;
        /// <summary>
        /// 设置自己是否显示数据
        /// </summary>
        /// <param name="_isShow"></param>
        /// <param name="theName"></param>
        private void SetTheInfoShow(bool _isShow,string theName=null)
        {
            if(thehaveGetNotice!=null)
            {
                // The notice label and the other content group are always toggled to opposite
                // states: _isShow true shows the content and hides the notice.
                ToolsForUI.FastSetActive(thehaveGetNotice, !_isShow);
            }
            CTools.SetActive(theOtherShow_obj, _isShow);
            // The notice text is taken from the TxtData entry under key -1 and is rewritten on
            // every call, in either mode.
            if(TxtData.Dict[-1] !=null)
            { 
                SetUIlabel(thehaveGetNotice, TxtData.Dict[-1].Txt);
            }            
        }

        private void SetTheIconShow(int _theID)
        {
            if(theCounts_sprite==null)
            {
                return;
            }
            // The sprite is hidden first, so a rank above 3, for example 4, skips the block and
            // leaves it hidden.
            CTools.SetActive(theCounts_sprite.gameObject, false);
            if (_theID <= 3)
            {
                // Ranks 1, 2 and 3 each pass their own icon ID to SetIcon before the sprite is
                // shown again.
                switch (_theID)
                {
                    case 1:
                        SetIcon(theCounts_sprite, 91202922);
                        break;
                    case 2:
                        SetIcon(theCounts_sprite, 91202923);
                        break;
                    case 3:
                        SetIcon(theCounts_sprite, 91202924);
                        break;
                }
                CTools.SetActive(theCounts_sprite.gameObject, true);
            }
        }

        //设置自己的UILabel 增加默认显示
        private void SetUIlabel(UILabel m_label, string _msg)
        {
            // A null label or null message leaves the label unchanged. An empty string still
            // clears the text.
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
                // The entry is looked up through the indexer, and its SourcePath is forwarded only
                // when both the entry and the path are non-null.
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
            // Only an ID found by TryGetValue reaches SetTexture, which receives the whole
            // SourceData entry.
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
