/*
 * Wraps a LuckDrawBoxData message as a lucky-wheel box: the box ID and the trigger score are
 * copied in the constructor, and the reward string is split into ID/value pairs the first time
 * ltItems is read.
 */
using UnityEngine;

using System.Collections.Generic;
using message;

namespace RENLABEX.Data
{
public class CNewLuckWheelBoxData
{
	public CNewLuckWheelBoxData(LuckDrawBoxData _msg)
	{
		nId = _msg.box;
		trigger_integral = _msg.trigger;
		reward = _msg.reward;
	}
	public int nId{get; private set;}
	public int trigger_integral{get; private set;}

	string reward;
	List<IdAndIntValue> _ltItems = new List<IdAndIntValue>();
	public List<IdAndIntValue> ltItems
	{
		get
		{
			// Parsing runs only while the list is empty, so a reward string that yields no valid
			// "id:value" pair is parsed again on every read. For example, "1001:5,1002:3" gives
			// two items. A part that fails TryParse becomes 0, and parts after the second colon
			// are ignored.
			if(_ltItems.Count == 0 && !string.IsNullOrEmpty(reward))
			{
				string[] str1 = reward.Split(",".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
				foreach(var s in str1)
				{
					string[] t = s.Split(":".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries);
					if(t != null && t.Length >= 2)
					{
						IdAndIntValue info = new IdAndIntValue();
						int.TryParse(t[0], out info.nID);
						int.TryParse(t[1], out info.nValue);
						_ltItems.Add(info);
					}

				}
			}
			return _ltItems;
		}
	}
}
}
