using UnityEngine;

/// <summary>
/// E_NoHave is the default value 0, meaning no input.
/// </summary>
public enum T_InputType
{
    E_NoHave,   //无
    E_Touch_Begin,//接触开始
    E_Touch,          //接触
    E_Drag,     //拖动
    E_Drag_End,  //拖动结束
    E_Zoom,     //两指头摩擦时有（可以感应两指退出）
}

/// <summary>
/// Update is expected to run before GetInput; HaveInputEventForHandle says whether an event is
/// waiting.
/// </summary>
public interface InterfaceInput
{
    void Update();
    InputData GetInput();
    bool HaveInputEventForHandle();
}
