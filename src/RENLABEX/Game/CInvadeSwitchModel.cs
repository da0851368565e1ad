/*
 * Pairs an instance group id with an on/off switch and lazily fetches the matching
 * InstanceGroupData from the AData dictionary.
 */
using RENLABEX.Data;
using LiteExtra;

namespace RENLABEX.Game
{
   public class CInvadeSwitchModel
    {
       public int nID = 0;

       public bool bSwitch = false;

       private InstanceGroupData _instanceGroupData;
       public InstanceGroupData GroupData
       {
           get
           {
               // The lookup runs on each access until it succeeds; once found, the cached entry is
               // returned even if nID changes later.
               if (_instanceGroupData == null)
               {
                   if (false == AData<InstanceGroupData>.Dict.TryGetValue(nID, out _instanceGroupData))
                   {
                       return null;
                   }

               }
               return _instanceGroupData;
           }
       }

       public CInvadeSwitchModel(int id ,bool _bswitch)
       {
           nID = id;
           bSwitch = _bswitch;
       }

       /// <summary>
       /// 设置开启状态
       /// </summary>
       public void SetOpenState(bool _bSwitch)
       {
           bSwitch = _bSwitch;
       }
    }
}
