/*
 * Binds a panel to one DataModel at a time and forwards the model's update and custom-notify
 * events to overridable handlers. Setup drops any previous model first, then subscribes between
 * the BeforeModelSetup and AfterModelSetup hooks. ReleaseModel unsubscribes between its own pair
 * of hooks, and Release runs it before the base release.
 */
using UnityEngine;
using RENLABEX.Ui;

/// <summary>
/// 设置数据的基本类
/// </summary>
public class UiDataModelBasePanel<T> : NGUIPanelBase  where T : DataModel
{
    T _model;

    protected T Model
    {
        get
        {
            return _model;
        }
    }

    /// <summary>
    /// model must be non-null, since its events are subscribed right away.
    /// </summary>
    public void Setup(T model)
    {
        if (null != _model)
        {
            ReleaseModel();
        }

        BeforeModelSetup();
        _model = model;
        _model.EventUpdate += OnUpdate;
        _model.EventCustomNotify += OnCustomNotify;

        AfterModelSetup();
    }

    /// <summary>
    /// With no model bound it does nothing, so the unsetup hooks run once per bound model.
    /// </summary>
    public void ReleaseModel()
    {
        if(null != _model)
        {
            BeforeModeUnsetup();
            _model.EventUpdate -= OnUpdate;
            _model.EventCustomNotify -= OnCustomNotify;
            _model = null;
            AfterModelUnsetup();
        }
    }

    public override void Release()
    {
        ReleaseModel();
        base.Release();
    }


    protected virtual void AfterModelSetup()
    {
    }

    protected virtual void AfterModelUnsetup()
    {
    }

    protected virtual void BeforeModelSetup()
    {
    }
    protected virtual void BeforeModeUnsetup()
    {
    }

    protected virtual void OnUpdate(params object[] pars)
    {
    }
    protected virtual void OnCustomNotify(int notifyId, params object[] pars)
    {
    }

}
