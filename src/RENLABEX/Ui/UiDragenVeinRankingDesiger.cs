/*
 * Declares a panel class with empty regions and an empty serializable RankingLabel type.
 */
using UnityEngine;
using System;


namespace RENLABEX.Ui
{
    public class UiDragenVeinRankingDesiger : NGUIPanelBase
    {
        #region [  序列化  ]
        #endregion
        #region [  成员变量  ]
        #endregion
        #region [  成员方法  ]
        #endregion
    }
    [Serializable]
    public class RankingLabel
    { 

    }
}
