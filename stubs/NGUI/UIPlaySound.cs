// Stand-in of NGUI's UIPlaySound: audio is blank, so it keeps its clip and plays nothing.
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}
