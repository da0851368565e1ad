/*
 * Declares the bool-returning mouse press, release, drag and scroll callbacks of an input
 * receiver.
 */
using UnityEngine;

public interface IEngineInputReceiver
{
    bool OnMouseDown(CGameInputData aInputData);
    bool OnMouseUp(CGameInputData aInputData);
    bool OnMouseDrag(CGameInputData aInputData, Vector2 vDelta);
    bool OnScrollWhell(Vector2 vDelta);
}
