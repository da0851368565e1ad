/*
 * Turns engine mouse callbacks into a queue of input events; game code drains the queue with
 * GetInput, one event per call. Each event builder records its type in m_eLastEvent, and that last
 * type decides what later callbacks produce. A press followed directly by a release becomes a tap,
 * E_Touch. Drags are queued only after a press or another drag, and any release resets the state
 * to E_NoHave.
 */
using UnityEngine;
using System.Collections.Generic;

//---------------------------------------------------------------------
public class InputData
{
    public T_InputType eInputType;
}
//---------------------------------------------------------------------
public class TouchInputData : InputData
{
    public CGameInputData aData;
}
//---------------------------------------------------------------------
public class DragInputData : InputData
{
    public CGameInputData aData;
    public Vector2 m_vDragVector;
}
//---------------------------------------------------------------------
public class ZoomInputData : InputData
{
    public float fRate;
}
//---------------------------------------------------------------------
public class GameInputWithEngineEvt : InterfaceInput , IEngineInputReceiver 
{
    public void Update()
    {
    }

    public InputData GetInput()
    {
        // Returns null when nothing is pending. Events come out in arrival order.
        if(m_ltInput.Count > 0)
        {
            return m_ltInput.Dequeue();
        }
        return null;
    }

    public bool HaveInputEventForHandle()
    {
        return m_ltInput.Count > 0;
    }

    public bool OnMouseDown(CGameInputData aData)
    {
        CreateTouchEvent(T_InputType.E_Touch_Begin , aData);
        m_vLastTouchPostion = aData.pos;
        return true;
    }

    public bool OnMouseUp(CGameInputData aData)
    {
        if (m_eLastEvent == T_InputType.E_Touch_Begin)
        {
            CreateTouchEvent(T_InputType.E_Touch, aData);
        }
        else
        {
            // The delta is measured from the position stored by the previous callback, usually the
            // last drag, not from the press. A zoom between press and release also ends up here,
            // because it replaces E_Touch_Begin as the last event.
            CreateDragEvent(T_InputType.E_Drag_End, aData, aData.pos - m_vLastTouchPostion);
        }

        ClearDFDraging();
        m_vLastTouchPostion = aData.pos;
        return true;
    }

    public bool OnMouseDrag( CGameInputData aData, Vector2 vDelta)
    {
        OnMouseDrag_Single(aData , vDelta);
        m_vLastTouchPostion = aData.pos;
        return true;
    }

    public bool OnScrollWhell( Vector2 vDelta)
    {
        // The sign is flipped and the amount divided by 30. For example, a scroll y of 60 gives a
        // rate of -2.
        CreateZoomEvent(T_InputType.E_Zoom, -vDelta.y / 30f);
        return true;
    }

    //---------------------------------------------------------------------
    private void OnMouseDrag_Single(CGameInputData aData,Vector2 vDelta)
    {
        // Drags after a release, or after a zoom, are dropped until the next press.
        if(m_eLastEvent == T_InputType.E_Drag || m_eLastEvent == T_InputType.E_Touch_Begin)
        {
            CreateDragEvent(T_InputType.E_Drag, aData, vDelta);
        }
    }

    private void OnMouseDrag_Double(Vector2 vPosition, Vector2 vDelta)
    {
    }

    //---------------------------------------------------------------------
    private void StartDFDraging()
    {
        m_eLastEvent = T_InputType.E_NoHave;
    }

    private void ClearDFDraging()
    {
        m_eLastEvent = T_InputType.E_NoHave;
    }
    //---------------------------------------------------------------------
    private void CreateTouchEvent(T_InputType eType, CGameInputData aData)
    {
        TouchInputData aInputData = new TouchInputData();
        aInputData.aData = aData;
        aInputData.eInputType = eType;

        m_ltInput.Enqueue(aInputData);

        m_eLastEvent = eType;
    }

    private void CreateDragEvent(T_InputType eType,CGameInputData aData , Vector2 vDragVector)
    {
        DragInputData aInputData = new DragInputData();
        aInputData.aData = aData;
        aInputData.m_vDragVector = vDragVector;
        aInputData.eInputType = eType;

        m_ltInput.Enqueue(aInputData);

        m_eLastEvent = eType;
    }

    private void CreateZoomEvent(T_InputType eType, float fRate)
    {
        ZoomInputData aInputData = new ZoomInputData();
        aInputData.eInputType = eType;
        aInputData.fRate = fRate;

        m_ltInput.Enqueue(aInputData);

        m_eLastEvent = eType;

    }

    private T_InputType m_eLastEvent;
    private Queue<InputData> m_ltInput = new Queue<InputData>();
    private Vector2 m_vLastTouchPostion;
}
