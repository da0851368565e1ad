/*
 * Tracks one path-finding request for a controller. The constructor creates an async task with
 * _OnFinish and _OnCancle as its callbacks, and keeps the task's id as the main key. A sub key
 * holds at most one further task, and setting a new one cancels the old one. When the main task
 * finishes or is cancelled, the section list is dropped, and the controller resets this helper and
 * broadcasts success or failure with the stored parameters. On cancel the controller's move path
 * is also cleared if sections were ever assigned. Cancle cancels the sub task first, then the main
 * task.
 */
using System;
using System.Collections.Generic;

using RENLABEX.Game;
using RENLABEX.Engine;

public class FindPathHelper
{
    private CRoamController _controller;
    private int _mainKey;

    public int MainKey
    {
        get { return _mainKey; }
    }

    private int _subKey = -1;
    
    private CFindPathParaBase _findPar;

    public CFindPathParaBase FindPar
    {
        get{ return _findPar;}
    }

    private List<System.Object> _ltSectionList;
    private bool _haveSection = false;

    public bool HaveSection
    {
        get { return _haveSection; }
    }

    public List<System.Object> SectionList
    {
        get
        {
            return _ltSectionList;
        }
        set
        {
            _ltSectionList = value;
            // Any assignment, even null, marks sections as present, so a later cancel will clear
            // the controller's move path.
            _haveSection = true;
        }
    }

    public FindPathHelper(CRoamController controller, CFindPathParaBase findpar)
    {
        _controller = controller;
        _findPar = findpar;
        CAsyncTask findTask = new CAsyncTask(
           -1,
           219,
           _OnFinish,
           _OnCancle);

        _mainKey = findTask.Id;
    }

    /// <summary>
    /// _subKey starts at -1, so the first call cancels no task.
    /// </summary>
    public void SetSubKey(int subKey)
    {
        if (_subKey != -1)
        {
            CAsyncTask.Cancle(_subKey);
        }
        _subKey = subKey;
    }

    private void _OnCancle(CAsyncTask task)
    {
        // Only the list is dropped here; _haveSection keeps its value, so the check below still
        // reflects any earlier assignment.
        _ltSectionList = null;
        if (_haveSection)
        {
            _controller.ClearMovePath();
        }
        _controller.ResetFindPathHelper(this);
        _controller.BroadcastFindPathFail(_findPar);
    }

    private void _OnFinish(CAsyncTask task, Delegram delegram)
    {
        _ltSectionList = null;
        _controller.ResetFindPathHelper(this);
        _controller.BroadcastFindPathSuccess(_findPar);
    }

    public void Cancle()
    {
        if (_subKey != -1)
        {
            CAsyncTask.Cancle(_subKey);
        }

        if (_mainKey != -1)
        {
            CAsyncTask.Cancle(_mainKey);
        }
    }

}
