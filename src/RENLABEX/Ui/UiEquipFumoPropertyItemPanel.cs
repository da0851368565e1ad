/*
 * Shows one property line as quality-colored text, with an optional effect and up and down
 * comparison arrows. One Setup overload takes a random-property table id and shows the name with
 * its min and max range. The other takes an equipment property entry and shows a name plus its
 * integer value. Both overloads call InitUI first, which hides the effect and arrows, so
 * PlayEffect and ShowUpdown only stick when called after Setup.
 */
using System.Linq;
using System.Text;
using RENLABEX.Data;
using RENLABEX.Game;
using UnityEngine;
using LiteExtra;
namespace RENLABEX.Ui
{
    /// <summary>
    /// 属性列表控件
    ///  </summary>
    class UiEquipFumoPropertyItemPanel : NGUIPanelBase
    {
        [SerializeField]
        [Tooltip("属性内容")]
        UILabel propText;

        [SerializeField]
        [Tooltip("特效")]
        UiEffectLoadPanel effectPanel;

        [SerializeField]
        [Tooltip("对比上涨箭头")]
        GameObject Upobj;

        [SerializeField]
        [Tooltip("对比下降箭头")]
        GameObject Downobj;


        /// <summary>
        /// Set by the int overload, and by the info overload when randData is present; nothing in
        /// this class reads it.
        /// </summary>
        private int RndPropertyId;
        public override void Release()
        {
            if (effectPanel != null)
            {
                effectPanel.SetActive(false);
            }
            base.Release();
        }
        /// <summary>
        /// Shared reset for both Setup overloads, so a reused panel never keeps a previous effect
        /// or arrow.
        /// </summary>
        private void InitUI()
        {
            if (effectPanel != null)
            {
                effectPanel.SetActive(false);
            }
            ToolsForUI.FastSetActive(Downobj, false);
            ToolsForUI.FastSetActive(Upobj, false);
        }

        /// <summary>
        /// 这个是怪物掉落属性随机页面
        /// </summary>
        /// <param name="_rndPropertyid"></param>
        public void Setup(int _rndPropertyid)
        {
            InitUI();
            RndPropertyId = _rndPropertyid;
            // An unknown id leaves the old text in place and logs nothing.
            if (PropertyRndData.Dict.ContainsKey(_rndPropertyid))
            {
                PropertyRndData rnddata = PropertyRndData.Dict[_rndPropertyid];
                // Both the prefix name and the property are required; otherwise an error is logged
                // and the text is left unchanged.
                if (propText != null && !string.IsNullOrEmpty(rnddata.Name_before) && rnddata.prop != null)
                {
                    // Text id 90014077 is filled with the name, the property's display text, the
                    // minimum and the maximum, and the whole result is then colored by the table's
                    // quality.
                    propText.text = ToolsForUI.GetColorByQuality(rnddata.quality, CTools.GetTextByStrID(90014077, rnddata.Name_before, rnddata.prop.clt_show, rnddata.propMin.ToString(), rnddata.propMax.ToString()));
                }
                else
                {
                    LiteCommon.BLog.E(this, "XYZ:名字没有或者属性没有");
                }
            }
        }


        /// <summary>
        /// 装备界面使用
        /// </summary>
        /// <param name="_info"></param>
        /// <param name="beforname"></param>
        public void Setup(CEquipItemPropInfo _info, string beforname = "")
        {
            InitUI();
            // A null entry returns after InitUI, so the previous text stays.
            if (_info == null)
            {
                return;
            }

            StringBuilder builder = new StringBuilder();
            PropertyRndData rnddata = _info.randData;//取出来的数据库中的数据就是 PropertyRndData类型

            int quality = 0;
            // Table data takes precedence: when randData exists, beforname and nPropId are ignored
            // and the quality comes from the table.
            if (rnddata != null) //表示有（装备掉落界面用的）
            {
                RndPropertyId = _info.randData.iId;
                if (!string.IsNullOrEmpty(rnddata.Name_before))
                {
                    builder.Append(rnddata.Name_before);
                }
                builder.Append(rnddata.prop.clt_show);
                quality = rnddata.quality;
            }
            else
            {
                if (!string.IsNullOrEmpty(beforname)) //在底座面板加一个标题
                {
                    builder.Append(beforname);
                }
                // An unknown nPropId leaves only beforname, the "+ " and the value.
                if (PropertyData.Dict.ContainsKey(_info.nPropId))
                {
                    builder.Append(PropertyData.Dict[_info.nPropId].clt_show);
                }
                quality = _info.nPropQuility;
            }

            builder.Append("+ ");
            // The cast truncates toward zero, so 12.9 shows as "+ 12" and -3.7 shows as "+ -3";
            // the label reads like "Attack+ 12".
            builder.Append(((int)_info.fPropValue).ToString());

            if (propText != null)
            {
                propText.text = ToolsForUI.GetColorByQuality(quality, builder.ToString());
            }

        }


        /// <summary>
        /// 播放特效
        /// </summary>
        public void PlayEffect()
        {
            if (effectPanel != null)
            {
                effectPanel.SetActive(true);
            }
        }

        /// <summary>
        /// 对比箭头显示
        /// </summary>
        /// <param name="_bUp"></param>
        /// <param name="_bDown"></param>
        public void ShowUpdown(bool _bUp, bool _bDown)
        {
            // The arrows are set independently, so passing true for both shows both.
            ToolsForUI.FastSetActive(Downobj, _bDown);
            ToolsForUI.FastSetActive(Upobj, _bUp);
        }
    }
}
