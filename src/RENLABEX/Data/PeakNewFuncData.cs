/*
 * Holds one row of peaklevel_preview: a set of integer fields plus go_button, which the nested
 * ConvertFuncGoButtonInfo parses from text into FuncGoButtonInfo entries, each carrying a text id,
 * an E_UIForType target and two parameters.
 */
using System;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using RENLABEX.Ui;

namespace RENLABEX.Data
{
    [CSVData("peaklevel_preview", true)]
    [Serializable]
    public class PeakNewFuncData:AData<PeakNewFuncData>
    {
        [ParamProperty("is_open")]
        public int is_open;

        [ParamProperty("sort")]
        public int sort;

        /// <summary>
        /// 显示已封测的背景图片资源
        /// </summary>
        [ParamProperty("bg_id")]
        public int bg_id;

        /// <summary>
        /// 已开启的显示文本
        /// </summary>
        [ParamProperty("desc")]
        public int desc;

        [ParamProperty("open_level")]
        public int open_level;

        [ParamProperty("go_button")]
        [ConvertFuncGoButtonInfo]
        public FuncGoButtonInfo[] go_button;

        /// <summary>
        /// Input is comma-separated entries of the form textId#uiType#par1:par2; for example
        /// "101#3#5:2" gives nBtnTextId 101, eGoToUiEnum (E_UIForType)3, nPar1 5 and nPar2 2.
        /// </summary>
        public class ConvertFuncGoButtonInfo : ADataAttribute.AConvertProperty
        {
            public override void To(object _Val, out object _Obj)
            {
                _Obj = null;
                if (!(_Val is string))
                {
                    return;
                }
                string[] arrStr = (_Val as string).Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // The array gets one slot per comma entry, but an entry without exactly three
                // #-parts leaves its slot null, so readers of go_button must check each element.
                FuncGoButtonInfo[] goArr = new FuncGoButtonInfo[arrStr.Length];
                for (int i = 0; i < arrStr.Length;++i )
                {
                    string[] btnInfos = arrStr[i].Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (btnInfos.Length == 3)
                    {
                        FuncGoButtonInfo goBtn = new FuncGoButtonInfo();
                        //第一个是按钮的ID
                        int.TryParse(btnInfos[0], out goBtn.nBtnTextId);
                        //第二个是按钮的类型
                        int nTemp = 0;
                        // If the type part does not parse, eGoToUiEnum keeps its zero value.
                        if (int.TryParse(btnInfos[1], out nTemp))
                        {
                            goBtn.eGoToUiEnum = (E_UIForType)nTemp;
                        }
                        //第三个是按钮的参数1：参数2
                        string[] pars = btnInfos[2].Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // The parameters are set only when there are exactly two of them;
                        // otherwise both stay 0.
                        if (pars.Length == 2)
                        {
                            int.TryParse(pars[0], out goBtn.nPar1);
                            int.TryParse(pars[1], out goBtn.nPar2);
                        }
                        goArr[i] = goBtn;
                    }
                }
                _Obj = goArr;
            }
        }

    }
    public class FuncGoButtonInfo
    {
        public int nBtnTextId;
        public E_UIForType eGoToUiEnum;
        public int nPar1;
        public int nPar2;
    }
}
