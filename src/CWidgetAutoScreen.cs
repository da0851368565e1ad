/*
 * Holds a serialized UIWidget reference; its Start, Update and OnEnable bodies are empty, so it
 * does nothing at runtime.
 */
using UnityEngine;

public class CWidgetAutoScreen : MonoBehaviour {

    public UIWidget mWidget;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnEnable()
    {
    }
}
