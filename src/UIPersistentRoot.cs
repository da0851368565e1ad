/*
 * A UI root whose game object survives scene loads while the game is playing.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("NGUI/UI/PersistentRoot")]
public class UIPersistentRoot : UIRoot
{
    public static UIPersistentRoot Instance = null;
    protected override void Awake() {
        base.Awake();
        // ExecuteInEditMode also runs Awake in the editor, where DontDestroyOnLoad is not applied.
        if (Application.isPlaying) {
            DontDestroyOnLoad(gameObject);
        }
    }
}
