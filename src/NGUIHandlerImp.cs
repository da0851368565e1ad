/*
 * Lets the game switch input on a set of NGUI cameras off and back on. Start snapshots each
 * camera's controller, mouse, keyboard and touch flags and then registers itself with
 * Main.Instance. EnableTouch either restores that snapshot or clears all four flags.
 */
using UnityEngine;

public class NGUIHandlerImp : MonoBehaviour, NGUIHandler {

	[SerializeField]
	private UICamera[] uiCameras;

	struct TouchSet {
		public bool useController;
		public bool useMouse;
		public bool useKeyboard;
		public bool useTouch;
	}

	private TouchSet[] _sets;

	public void EnableTouch(bool b){
		for (int i = 0; i < uiCameras.Length; ++i) {
			if(uiCameras[i] != null){
				if(b){
					uiCameras[i].useController = _sets[i].useController;
					uiCameras[i].useMouse = _sets[i].useMouse;
					uiCameras[i].useKeyboard = _sets[i].useKeyboard;
					uiCameras[i].useTouch = _sets[i].useTouch;
				}else{
					uiCameras[i].useController = false;
					uiCameras[i].useMouse = false;
					uiCameras[i].useKeyboard = false;
					uiCameras[i].useTouch = false;
				}
			}
		}
	}

	void _CacheTouchSet(){
		// Slot i matches camera i. A null camera leaves its slot at the default all-false values,
		// and EnableTouch skips null cameras anyway.
		_sets = new TouchSet[uiCameras.Length];
		for (int i = 0; i < uiCameras.Length; ++i) {
			if(uiCameras[i] != null){
				_sets[i].useController = uiCameras[i].useController;
				_sets[i].useMouse = uiCameras[i].useMouse;
				_sets[i].useKeyboard = uiCameras[i].useKeyboard;
				_sets[i].useTouch = uiCameras[i].useTouch;
			}
		}
	}

	void Start () {
		_CacheTouchSet ();
		Main.Instance.SetNGUIHandler (this);
	}
	
}
