/*
 * Holds one sacrifice_instrument row: text, model and icon ids, skill ids, and a raw model_size
 * string. ModelSizeList parses that string on every read into integer groups. Each read clears and
 * refills the same list field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LiteExtra;
using static LiteExtra.ADataAttribute;
using LiteCommon;

namespace RENLABEX.Data
{
	[CSVData("sacrifice_instrument", true)]
	public class FaQiEquipData : AData<FaQiEquipData>
	{
		//法器名称描述
		[ParamProperty("fq_name")]
		public int fq_name;
		//展示模型ID
		[ParamProperty("mod_id")]
		public int mod_id;
		//法器图标ID
		[ParamProperty("fq_icon")]
		public int fq_icon;
		//技能写死1|1格式
		[ParamProperty("skill_id"), ConvertIntArry]
		public int[] lt_skills;
        //法宝模型大小
        [ParamProperty("model_size")]
        public string model_size;

        public List<List<int>> ModelSizeList
        {
            get
            {
                modelSizeList.Clear();
                // Groups are split on ';' and the values inside a group on ','; empty pieces are
                // dropped. For example "1,2,3;4,5,6;7,8,9" gives [1,2,3], [4,5,6] and [7,8,9]. If
                // there are fewer than three groups, the result is empty.
                string[] datas = model_size.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if(datas.Length >= 3)
                {
                    for (int i = 0; i < datas.Length; i++)
                    {
                        string[] item = datas[i].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                        // A group with fewer than three values is skipped, so "1,2;4,5,6;7,8,9"
                        // yields only two lists. A group with more than three values is kept
                        // whole.
                        if(item.Length >= 3)
                        {
                            List<int> one = new List<int>();
                            for(int j = 0; j < item.Length; j++)
                            {
                                one.Add(int.Parse(item[j]));
                            }
                            modelSizeList.Add(one);
                        }
                    }
                }
                return modelSizeList;
            }
         }
        /// <summary>
        /// This is the shared result of ModelSizeList, so a caller that keeps the returned list
        /// sees its contents replaced on the next read.
        /// </summary>
        List<List<int>> modelSizeList = new List<List<int>>();

    }
}
