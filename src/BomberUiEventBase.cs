/*
 * Runs a method that is named by a type string and a method string, using reflection. The
 * MethodInfo is looked up on the first call and cached. An instance method runs on a panel:
 * prePanelHost is used when its type name matches, otherwise the panel is looked up by name in
 * BomberUiManager. Arguments can come from fields listed in arrParam. Their FieldInfo objects are
 * resolved once into ltParamInfo, but the objects that own instance fields are found again on
 * every call. Subclasses connect UI events to the protected DoMethod.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using RENLABEX.Ui;

public class BomberUiEventBase : MonoBehaviour
{
    /// <summary>
    /// Type.GetType must be able to resolve this name, and BomberUiManager must know the host panel
    /// by it, because both lookups use it.
    /// </summary>
    [HideInInspector]
    public string strTypeName;
    [HideInInspector]
    public string strFuncName;

    [System.Serializable]
    public class BomberUiParamInfo
    {
        public string strTypeName;
        public string strFieldName;
    }

    public class BomberUiParamInfoRunTime
    {
        public BomberUiPanel designerHost = null;
        public FieldInfo fieldInfo = null;
    }

    /// <summary>
    /// Each entry names a field whose value becomes the argument at the same position, so the entry
    /// order must match the target method's parameter order.
    /// </summary>
    [HideInInspector]
    public BomberUiParamInfo[] arrParam = null;

    public BomberUiPanel prePanelHost = null;//这是预先设置好的宿主，尽量设置，否则当执行到此时，还会在界面List里面去找,更加严重的是找不着!(比如车互帮的Ui界面在UIManager持有，那么就要用prefabHost!)
    private BomberUiPanel designerHost = null;
    /// <summary>
    /// Cached only after a lookup succeeds; if the lookup fails it stays null and the next call
    /// tries again.
    /// </summary>
    private MethodInfo methodInfo = null;

    private List<BomberUiParamInfoRunTime> ltParamInfo = null;

    protected void DoMethod()//要设置prefab的cs调用父类的DoMethod（）
    {
        if (methodInfo == null)
        {
            System.Type tempType = System.Type.GetType(strTypeName);
            if (tempType == null)
            {
                LiteCommon.BLog.OutputLogs("DoMethed return ,get type error: " + strTypeName);
                return;
            }

            // IgnoreCase is combined with static, instance, public and non-public flags; if
            // several overloads share the name, GetMethod throws AmbiguousMatchException.
            methodInfo = tempType.GetMethod(strFuncName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        if (methodInfo == null)
        {
            LiteCommon.BLog.OutputLogs("DoMethed return ,methodInfo == null ");
            return;
        }

        // For a static method no host lookup is done, designerHost stays null, and Invoke is given
        // a null target.
        if (!methodInfo.IsStatic)
        {
            if (prePanelHost == null)//预设宿主不存在，就使用typeName来找
            {
                designerHost = BomberUiManager.Instance.GetBomberPanelByName(strTypeName);
            }
            else if (prePanelHost.GetType().ToString() == strTypeName)//宿主类型与要查找的一样,那么直接赋值
            {
                // The match compares the full name from GetType().ToString(), which includes the
                // namespace, with strTypeName exactly.
                designerHost = prePanelHost;
            }
            else//否则就从manager的list里面找
            {
                designerHost = BomberUiManager.Instance.GetBomberPanelByName(strTypeName);
            }

            if (designerHost == null)
            {
                LiteCommon.BLog.OutputLogs("DoMethed return ,designerHost == null ");
                return;
            }
        }

        // With no parameter entries the method is invoked with no arguments.
        if (arrParam == null || arrParam.Length <= 0)
        {
            methodInfo.Invoke(designerHost, null);
        }
        else if (ltParamInfo == null)
        {
            //首次执行
            for (int i = 0; i < arrParam.Length; i++)
            {
                // ltParamInfo is null before the first resolution succeeds and after a resolution
                // fails, and it is created here inside the loop.
                if (ltParamInfo == null)
                    ltParamInfo = new List<BomberUiParamInfoRunTime>();

                System.Type tempType = System.Type.GetType(arrParam[i].strTypeName);
                if (tempType == null)
                {
                    Debug.LogError("get type error: " + arrParam[i].strTypeName);
                    // On a failure the partial list is thrown away, so the next call resolves
                    // again from the first entry and never uses a half-filled list.
                    ltParamInfo.Clear();
                    ltParamInfo = null;

                    LiteCommon.BLog.OutputLogs("DoMethed return, get type error: " + arrParam[i].strTypeName);
                    return;
                }

                FieldInfo tempFieldInfo = tempType.GetField(arrParam[i].strFieldName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
                if (tempFieldInfo == null)
                {
                    Debug.LogError("get field error: " + arrParam[i].strTypeName + " with field: " + arrParam[i].strFieldName);
                    ltParamInfo.Clear();
                    ltParamInfo = null;

                    LiteCommon.BLog.OutputLogs("DoMethed return .get field error: " + arrParam[i].strTypeName + " with field: " + arrParam[i].strFieldName);
                    return;
                }

                BomberUiParamInfoRunTime tempParamInfoRunTime = new BomberUiParamInfoRunTime();
                tempParamInfoRunTime.fieldInfo = tempFieldInfo;

                ltParamInfo.Add(tempParamInfoRunTime);
            }
            DoMethodReal();
        }
        else
        {
            DoMethodReal();
        }
    }

    /// <summary>
    /// Reads every argument at call time, so the method receives the fields' current values; if any
    /// instance host is missing, it returns without invoking.
    /// </summary>
    private void DoMethodReal()
    {
        object[] arrValue = new object[ltParamInfo.Count];

        for (int i = 0; i < arrValue.Length; i++)
        {
            // Static fields are read with a null target; instance fields are read from
            // prePanelHost when its full type name equals the entry's type, and otherwise from the
            // manager's panel of that name.
            if (ltParamInfo[i].fieldInfo.IsStatic)
            {
                arrValue[i] = ltParamInfo[i].fieldInfo.GetValue(null);
            }
            else
            {
                //参数类型与prePanelHost的类型一致
                if (prePanelHost != null && arrParam[i].strTypeName == prePanelHost.GetType().ToString())
                {
                    ltParamInfo[i].designerHost = prePanelHost;
                }
                else
                {
                    ltParamInfo[i].designerHost = BomberUiManager.Instance.GetBomberPanelByName(arrParam[i].strTypeName);
                }

                if (ltParamInfo[i].designerHost == null)
                {
                    LiteCommon.BLog.OutputLogs("DoMethodReal return , cant find designer in uimanager: " + arrParam[i].strTypeName);

                    return;
                }
                arrValue[i] = ltParamInfo[i].fieldInfo.GetValue(ltParamInfo[i].designerHost);
            }
        }

        // designerHost is still null here for a static method, and Invoke accepts that.
        methodInfo.Invoke(designerHost, arrValue);
    }
}
