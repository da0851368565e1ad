// Stand-in of NGUI's UIFont (bitmap font asset): a blank placeholder.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
