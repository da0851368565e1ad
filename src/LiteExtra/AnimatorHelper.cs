/*
 * Answers questions about an Animator's states and parameters from name lists serialized on this
 * component, which are read-only in the inspector. Each Has method scans its array in order with
 * exact, case-sensitive string comparison, and returns false when the array is null or holds no
 * match. GetAllAnimatorName flattens the state names of every layer, in layer order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using static UnConfuse;

namespace LiteExtra
{
	[DisallowMultipleComponent()]
    [UnConfuseAll]
	public class AnimatorHelper : AnimatorHelperBase
	{
		/// <summary>
		/// One Animator layer's name and the names of its states.
		/// </summary>
		[Serializable]
		public struct Layer
		{
			public string name;
			public string[] states;
		}

		/// <summary>
		/// Parameter records carry a value, but only the names are read here.
		/// </summary>
		[Serializable]
		public struct ParamFloat
		{
			public string name;
			public float value;
		}

		[Serializable]
		public struct ParamInt
		{
			public string name;
			public int value;
		}

		[Serializable]
		public struct ParamBool
		{
			public string name;
			public bool value;
		}

		[Serializable]
		public struct ParamTrigger
		{
			public string name;
		}

		[ReadOnlyInInspector]
		public Layer[] Layers;

        [ReadOnlyInInspector]
		public ParamFloat[] ParamFloats;

        [ReadOnlyInInspector]
		public ParamInt[] ParamInts;

        [ReadOnlyInInspector]
		public ParamBool[] ParamBools;

        [ReadOnlyInInspector]
		public ParamTrigger[] ParamTriggers;


        /// <summary>
        /// Searches every layer, skips layers with no state array, and stops at the first exact
        /// match.
        /// </summary>
        public override bool HasState(string _Name)
		{
			if (Layers==null)
			{
				return false;
			}

            for (int i = 0; i < Layers.Length; ++i)
            {
                Layer iLayer = Layers[i];

                if (iLayer.states == null)
                {
                    continue;
                }

                for (int j = 0; j < iLayer.states.Length; ++j)
                {
                    if (iLayer.states[j] != _Name)
                    {
                        continue;
                    }
                    else
                    {
                        return true;
                    }
                }
            }

            return false;
		}

		/// <summary>
		/// _Layer indexes Layers, and any value outside 0 to Length-1 returns false. The chosen
		/// layer's states array must not be null here.
		/// </summary>
		public override bool HasState(string _Name, int _Layer)
		{
			if (Layers==null)
			{
				return false;
			}

			if (_Layer < 0 || _Layer >= Layers.Length)
			{
				return false;
			}

			Layer iLayer = Layers[_Layer];

            for (int i = 0; i < iLayer.states.Length; ++i)
            {
                if (iLayer.states[i] != _Name)
                {
                    continue;
                }
                else
                {
                    return true;
                }
            }

            return false;
		}

		public override bool HasFloat(string _Name)
		{
			if (ParamFloats != null && ParamFloats.Length > 0)
			{
				for (int i=0;i<ParamFloats.Length;i++)
				{
					if (ParamFloats[i].name==_Name)
					{
						return true;
					}
				}
			}
            return false;
		}

		public override bool HasInt(string _Name)
		{
			if (ParamInts != null && ParamInts.Length > 0)
			{
				for (int i=0;i<ParamInts.Length;i++)
				{
					if (ParamInts[i].name==_Name)
					{
						return true;
					}
				}
			}
            return false;
		}

		public override bool HasBool(string _Name)
		{
			if (ParamBools != null && ParamBools.Length > 0)
			{
				for (int i=0;i<ParamBools.Length;i++)
				{
					if (ParamBools[i].name==_Name)
					{
						return true;
					}
				}
			}
            return false;
		}

		public override bool HasTrigger(string _Name)
		{
			if (ParamTriggers != null && ParamTriggers.Length > 0)
			{
				for (int i=0;i<ParamTriggers.Length;i++)
				{
					if (ParamTriggers[i].name==_Name)
					{
						return true;
					}
				}
			}
            return false;
		}

		/// <summary>
		/// Returns null, not an empty list, when Layers is null. Duplicate names across layers are
		/// kept; for example, layers with states [idle, run] and [idle] give [idle, run, idle].
		/// </summary>
		public override List<string> GetAllAnimatorName()
		{
			List<string> _strLstAnimatorName = null;

			if (Layers!=null)
			{
				_strLstAnimatorName=new List<string>();
                for (int i = 0; i < Layers.Length; ++i)
                {
                    if (Layers[i].states != null && Layers[i].states.Length > 0)
                    {
                        _strLstAnimatorName.AddRange(Layers[i].states);
                    }
                }
			}

			return _strLstAnimatorName;
		}

        void OnDespawned()
        {
        }
	}
}
