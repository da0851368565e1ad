/*
 * Measures elapsed ticks and accumulates them by name. A WiProfiler in a using block reads the
 * tick count on construction and adds the difference to the WiProfilerMgr singleton on Dispose;
 * WiWorkflowProfiler keeps named workflows and, at each Step, records the ticks since Begin or the
 * previous Step. Both are gated by WiProfiler.ENABLE, while the manager sums a count and total per
 * name, prints them sorted, and logs loaded objects on request.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using UnityEngine;
using System.Diagnostics;

using Debug = UnityEngine.Debug;

public class WiProfiler : IDisposable
{
    /// <summary>
    /// Read both at construction and at Dispose; turning it on between the two records no sample.
    /// </summary>
    static public bool ENABLE = false;
    private int m_nStartTick = 0;
    private string m_strName = "";
    private bool m_bStarted = false;

    public WiProfiler( string strName )
    {
        if (ENABLE)
        {
            m_strName = strName;
            m_nStartTick = CTools.TickCount();
            m_bStarted = true;
        }
    }

    public void Dispose()
    {
        if (ENABLE && m_bStarted)
        {
            // The absolute value keeps a sample non-negative even if the second reading is smaller
            // than the first.
            int diff = Mathf.Abs( CTools.TickCount() - m_nStartTick );
            WiProfilerMgr.instance.AddSample(m_strName, diff);
        }
    }
}

public class WiWorkflowProfiler
{
    class Workflow
    {
        public string Name;
        public string SubName;
        public string CurStep;
        public int TickCount;

        /// <summary>
        /// An empty or null sub-name matches any workflow with that name, and Find returns the
        /// first in list order; after Begin("Load", "A"), Step("Load", null, "x") uses the Load/A
        /// entry.
        /// </summary>
        public static System.Predicate<Workflow> Match( string strName, string strSubName )
        {
            return delegate( Workflow _wf )
            {
                return (_wf.Name == strName && (string.IsNullOrEmpty(strSubName) ? true : _wf.SubName == strSubName));
            };
        }
    }

    static List<Workflow> m_ltWorkflow = new List<Workflow>();

    static public void Begin(string strName,string strSubName)
    {
        if (WiProfiler.ENABLE)
        {
            Workflow iWork = m_ltWorkflow.Find(Workflow.Match(strName, strSubName));
            // A matching workflow is reused rather than duplicated, so calling Begin again
            // restarts its timing and clears its step.
            if (iWork == null)
            {
                iWork = new Workflow();
                iWork.Name = strName;
                iWork.SubName = strSubName;
                m_ltWorkflow.Add(iWork);
            }
            iWork.CurStep = "";
            iWork.TickCount = CTools.TickCount();
        }
    }

    static public void Step(string strName, string strSubName, string strStep)
    {
        if (WiProfiler.ENABLE)
        {
            Workflow iWork = m_ltWorkflow.Find(Workflow.Match(strName, strSubName));
            if (iWork == null)
            {
                // A Step without a matching Begin records nothing.
                return;
            }
            int nCurTick = CTools.TickCount();
            int nDiff = Mathf.Abs(nCurTick - iWork.TickCount);
            // Storing the new tick makes each step measure only since the previous one: Begin at
            // tick 100 and Step at tick 250 record 150, and the next Step counts from 250.
            iWork.TickCount = nCurTick;

            iWork.CurStep = strStep;

            m_strBuilder.Length = 0;
            // The sample name leaves out the sub-name, so steps with the same name from different
            // sub-names add into one entry such as Load@parse.
            m_strBuilder.Append(iWork.Name);
            m_strBuilder.Append("@");
            m_strBuilder.Append(iWork.CurStep);

            WiProfilerMgr.instance.AddSample(m_strBuilder.ToString(), nDiff);
        }
    }

    static public void Finish(string strName, string strSubName )
    {
        if (WiProfiler.ENABLE)
        {
            Workflow iWork = m_ltWorkflow.Find(Workflow.Match(strName, strSubName));
            if (iWork == null)
            {
                return;
            }

            m_ltWorkflow.Remove(iWork);
        }
    }

    static StringBuilder m_strBuilder = new StringBuilder();
}

// WiRofiler的统计管理器
public class WiProfilerMgr
{
    private static WiProfilerMgr m_iInstance = null;
    public static WiProfilerMgr instance
    {
        get
        {
            if( m_iInstance == null )
                m_iInstance = new WiProfilerMgr();
            return m_iInstance;
        }
    }

    class CodeBlock
    {
        public string strName = "";
        public int nCount = 0;
        public int nTickCount;

        public static System.Predicate<CodeBlock> Match(string strName)
        {
            // The name goes into a static field read by the returned predicate, so a predicate
            // matches whatever name the latest Match call stored and must be used before Match is
            // called again.
            m_strTmp = strName;
            return new System.Predicate<CodeBlock>(BoolCodeBlockCbFunc);
        }

        public static System.Comparison<CodeBlock> GTotal()
        {
            return new System.Comparison<CodeBlock>(IntGtCodeBlockCbFunc);
        }

        public static System.Comparison<CodeBlock> GAvg()
        {
            return new System.Comparison<CodeBlock>(IntGaCodeBlockCbFunc);
        }
    }

    private List<CodeBlock> m_ltCodeBlock = new List<CodeBlock>();
    private static string m_strTmp;

    private static bool BoolCodeBlockCbFunc(CodeBlock block)
    {
        return block.strName == m_strTmp;
    }

    private static int IntGtCodeBlockCbFunc(CodeBlock x, CodeBlock y)
    {
        // Subtracting x from y sorts by total ticks in descending order.
        return y.nTickCount - x.nTickCount;
    }

    private static int IntGaCodeBlockCbFunc(CodeBlock x, CodeBlock y)
    {
        // Averages use integer division; every stored block has a count of at least one because
        // AddSample increments it on creation.
        return (y.nTickCount / y.nCount) - (x.nTickCount / x.nCount);
    }

    public void AddSample(string strName, int nTickCount)
    {
        CodeBlock iBlock = m_ltCodeBlock.Find(CodeBlock.Match(strName));
        if (iBlock == null)
        {
            iBlock = new CodeBlock();
            iBlock.strName = strName;
            m_ltCodeBlock.Add(iBlock);
        }
        // A new block starts at zero and becomes one here: AddSample("A", 5) then AddSample("A",
        // 7) gives count 2, total 12, and Print shows average 6.
        ++(iBlock.nCount);
        iBlock.nTickCount += nTickCount;
    }

    public string Print()
    {
        // Sorting is done in place, so the stored list stays in descending total order after
        // printing.
        m_ltCodeBlock.Sort(CodeBlock.GTotal());

        string print = "WiProfilerMgr print:\n";
        if (m_ltCodeBlock.Count > 0)
        {
            for (int i = 0; i < m_ltCodeBlock.Count; i++)
            {
                CodeBlock iBlock = m_ltCodeBlock[i];
                if (iBlock != null)
                {
                    print += (iBlock.strName + " total tick: " + iBlock.nTickCount + " cnt: " + iBlock.nCount + " avg tick: " + (float)iBlock.nTickCount / (float)iBlock.nCount + "\n");
                }
            }
        }

        RENLABEXDebug.Log(print);

        return print;
    }

    public void TakeSampleOfObjects()
    {
        // FindObjectsOfTypeAll also returns assets and inactive objects, not only those in loaded
        // scenes.
        UnityEngine.Object[] foundObjects = Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object));
        if(foundObjects == null || foundObjects.Length == 0)
        {
            return;
        }
        for(int i = 0; i < foundObjects.Length; i++)
        {
            UnityEngine.Object obj = foundObjects[i];
            if(obj == null)
            {
                continue;
            }
            // Spaces in the name become underscores inside the brackets so each log line can be
            // split on spaces into fixed fields.
            string strTmp = "[" + obj.name.Replace(" ", "_") + "]";
            string strLog =
                "WiProfilerObject " + Time.frameCount.ToString() + " " +
                 strTmp + " " + obj.GetType().ToString() + " " + obj.GetInstanceID().ToString() + 
                 " " + obj.GetHashCode().ToString() + " " + UnityEngine.Profiling.Profiler.GetRuntimeMemorySizeLong(obj).ToString()
                ;
            RENLABEXDebug.LogAlways(strLog);
        }
        return;
    }

    public void DumpObject(string cmdline)
    {
        // The first token is ignored, the second selects go or tex, and an optional third is a
        // name filter; dump tex ui logs textures whose name contains ui, while an unknown tag or
        // fewer than two tokens logs nothing.
        string[] args = cmdline.Split(' ');
        if(args.Length < 2)
        {
            return;
        }
        string tag = args[1];
        if(tag == "go")
        {
            DumpObjectWithType(
                typeof(GameObject),
                GetArgOpt(args, 2),
                (UnityEngine.Object obj) => ""
                );
        }
        else if(tag == "tex")
        {
            DumpObjectWithType(typeof(Texture), GetArgOpt(args, 2));
        }
        return;
    }

    private string GetArgOpt(string[] arg, int idx)
    {
        if(idx < arg.Length)
        {
            return arg[idx];
        }
        return null;
    }

    private void DumpObjectWithType(Type t, string nameFilter = null, Func<UnityEngine.Object, string> customOutputFunc = null)
    {
        RENLABEXDebug.LogAlways("Begin dump with type: ", t.ToString() );

        UnityEngine.Object[] foundObjects = Resources.FindObjectsOfTypeAll(t);
        if(foundObjects == null || foundObjects.Length == 0)
        {
            return;
        }
        for(int i = 0; i < foundObjects.Length; i++)
        {
            UnityEngine.Object obj = foundObjects[i];
            if(obj == null)
            {
                continue;
            }
            // The filter is a case-insensitive substring test, and a null or empty filter keeps
            // every object.
            if(!string.IsNullOrEmpty(nameFilter) && !obj.name.ToLower().Contains(nameFilter.ToLower()))
            {
                continue;
            }
            string strTmp = "[" + obj.name.Replace(" ", "_") + "]";
            // With no output function the null-conditional call yields null, which concatenates as
            // nothing, so go and tex lines both end after a trailing space.
            string strLog =
                "WiDumpObject " + strTmp + " " + obj.GetType().ToString() + " " + obj.GetInstanceID().ToString() + " " +
                customOutputFunc?.Invoke(obj)
                ;
            RENLABEXDebug.LogAlways(strLog);
        }
        return;
    }

    public void Clear()
    {
        // Clears only the accumulated samples; workflows in progress are kept.
        m_ltCodeBlock.Clear();
    }
}
