/*
 * Common jump target data; MeetConditions starts true unless it is set otherwise.
 */
namespace RENLABEX.Game
{
    using UnityEngine;

    public class JumpTypeBase
    {
        public E_ActivityBtnType ActivityBtnEvent;
        public E_ActivityState ActivityState;
        public int JumpTextId;
        public bool MeetConditions = true;
        public string TimeRangeStrText;
    }
}
