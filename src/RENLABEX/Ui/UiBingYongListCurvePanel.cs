/*
 * Curve list specialised to hold UiBingYongItemPanel items, with no members of its own.
 */
using UnityEngine;
using System.Xml.Serialization;

/************************************************
*功能说明 : 兵佣列表的曲线面板
************************************************/

namespace RENLABEX.Ui
{
    public class UiBingYongListCurvePanel : UiListCurvePanel<UiBingYongItemPanel>
    {

       
    }
}
