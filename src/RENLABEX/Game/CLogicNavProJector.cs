/*
 * Shows or hides an aim projector on the world's self sprite at a task's next point. Opening with
 * task info asks the module's task logic for that point; when one is found, it turns the projector
 * on there and sets m_bisTaskAim, and otherwise leaves the projector as it was. Closing, or
 * opening without task info, turns it off only when m_bisTaskAim is set and the self sprite's
 * bSetTarget is true, then clears the flag. Release takes the closing path.
 */
using UnityEngine;

namespace RENLABEX.Game
{   
    public class CLogicNavProJector
    {        
        private CMoudlePlay m_aMoudlePlay; 
        private Vector3 m_v3AimPos = Vector3.zero;
        private bool m_bisTaskAim;
        public CLogicNavProJector(CMoudlePlay aMoudelPlay)
        {
            m_aMoudlePlay = aMoudelPlay;
        }

        public void Release()
        {
            OpenOrOffProjector(false, null);
        }
        public void SetProJector(bool isopen,CTaskInfo taskinfo = null)
        {
            OpenOrOffProjector(isopen, taskinfo);
        }
       
        private void OpenOrOffProjector(bool isopen,CTaskInfo taskinfo)
        {
            if(m_aMoudlePlay == null)
            {
                return;
            }
            if (isopen&&(taskinfo != null))
            {
                if (m_aMoudlePlay.LogicTask == null)
                {
                    return;
                }
                if (m_aMoudlePlay.LogicTask.GetTaskNextPoint(taskinfo, out m_v3AimPos))
                {
                    m_aMoudlePlay.World.Self.SetupAimProjector(true, m_v3AimPos);
                    m_bisTaskAim = true;
                }
            }
            else
            {
                if (m_bisTaskAim)
                {
                    if (m_aMoudlePlay.World.Self.bSetTarget)
                    {
                        m_bisTaskAim = false;
                        m_aMoudlePlay.World.Self.SetupAimProjector(false, Vector3.zero); 
                    }
                }
            }    

        }
    }
	
}
