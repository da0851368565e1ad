using UnityEngine;

namespace TT
{
    [UnConfuseAll]
	public class TInitAni : MonoBehaviour 
	{
        public bool bShowUI = false;

        // Use this for initialization
		void Start () 
		{
            Animation a = GetComponent<Animation>();

			if (a != null) 
			{
				// Every state is moved to layer 1 so it outranks layer-0 states, and SyncLayer
				// keeps their speeds matched.
				foreach (AnimationState state in a) {
					state.layer = 1;//提高登陆界面动作的层级，因为也有state idle
				}
				a.SyncLayer(1);											  
			}
		}
		
		// Update is called once per frame
		void Update () 
		{
		
		}
	}

}//end of namespace TT
