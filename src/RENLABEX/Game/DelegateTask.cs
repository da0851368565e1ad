/*
 * Declares callback shapes that take a CAsyncTask; DelegateTaskFinish also receives a Delegram.
 */
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    public delegate void DelegateTaskCancle(CAsyncTask task);

    public delegate void DelegateTaskFinish(CAsyncTask task, Delegram delegram);
}
