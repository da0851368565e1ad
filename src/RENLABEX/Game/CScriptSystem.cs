/*
 * Defines script steps: each subclasses CScriptBase, takes its parameters as strings in Enter and
 * tells through the bool from Update whether it may be passed. Most steps act at once in Enter and
 * return true from every Update. The delay, move, talk, task-submit, monster-death and
 * controller-change steps return false until a timer runs out, a path ends, a server reply
 * arrives, or a sprite appears or dies. Steps that target sprites usually read their parameters in
 * fixed-size groups, resolve each type and model id through CScriptTools.GetRoamSprite, and skip a
 * target the lookup does not return.
 */
using System;
using System.Collections.Generic;
using LiteExtra;
using message;
using RENLABEX.Data;
using RENLABEX.Ui;
using RENLABEX.Net;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Holds the play module given at construction for its subclasses. The subclasses in this file
    /// parse their string parameters with Convert, int.Parse or float.Parse, so a value that is not
    /// a number throws out of Enter.
    /// </summary>
    public abstract class CScriptBase
    {
        private CMoudlePlay m_iMoudlePlay;

        public CMoudlePlay MoudlePlay
        {
            get { return m_iMoudlePlay; }
        }

        public abstract void Enter(params string[] arrParas);
        public abstract void Exit();
        public abstract bool Update();

        public CScriptBase(CMoudlePlay aMoudlePlay)
        {
            m_iMoudlePlay = aMoudlePlay;
        }
    }

    /// <summary>
    /// 脚本系统
    /// </summary>
    class CScriptTools
    {
        /// <summary>
        /// Maps a sprite type code to a world lookup: 1 returns the self sprite and ignores the id,
        /// 4 an NPC, 5 an organ (passing false to that lookup) and 3 a monster, each found by model
        /// id. Any other code, such as 2, gives null, which callers treat as not found.
        /// </summary>
        public static CRoamSprite GetRoamSprite(CMoudlePlay aMoudlePlay, int nSpriteType, int nSpriteTPId)
        {
            //主角
            if (nSpriteType == 1)
            {
                return aMoudlePlay.World.Self;
            }
            //NPC
            else if (nSpriteType == 4)
            {
                return aMoudlePlay.World.GetNpcSpriteByModelId(nSpriteTPId);
            }
            else if (nSpriteType == 5)
            {
                return aMoudlePlay.World.GetOrganSpriteByModelId(nSpriteTPId, false);
            }
            else if (nSpriteType == 3)
            {
                return aMoudlePlay.World.GetMonsterSpriteByModelId(nSpriteTPId);
            }
            return null;
        }
    }


    /// <summary>
    /// 指定角色隐藏脚本
    /// </summary>
    class CRoleVisibleScript : CScriptBase
    {
        /// <summary>
        /// Kept so OnSelfEnterScene can apply the value later when the self sprite did not exist
        /// yet during Enter.
        /// </summary>
        private bool m_bVisible;

        public CRoleVisibleScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Uses only the first parameter: 1 shows the self sprite's model and any other number
        /// hides it, so "0" or "2" both hide. It reaches the world through
        /// CGameMaster.Instance.MoudlePlay rather than the module given to the constructor.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas == null || arrParas.Length < 1)
            {
                return;
            }

            int nVisible = Convert.ToInt32(arrParas[0]);
            m_bVisible = nVisible == 1;

            if (CGameMaster.Instance.MoudlePlay != null)
            {
                //刷新自己模型的显示和隐藏
                if (CGameMaster.Instance.MoudlePlay.World.Self != null)
                {
                    CGameMaster.Instance.MoudlePlay.World.Self.ModelComponent.ChangeVisible(m_bVisible);
                }
                else
                {
                    // With no self sprite yet, the change is deferred to the scene-enter event
                    // instead of being dropped.
                    CGameMaster.Instance.MoudlePlay.World.EventSelfEnterScene += OnSelfEnterScene;
                }
            }
        }

        void OnSelfEnterScene()
        {
            // Unsubscribes first so the value is applied once, on the first scene entry after
            // Enter, and not on every later one.
            CGameMaster.Instance.MoudlePlay.World.EventSelfEnterScene -= OnSelfEnterScene;
            CGameMaster.Instance.MoudlePlay.World.Self.ModelComponent.ChangeVisible(m_bVisible);
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 指定角色隐藏脚本
    /// </summary>
    class CHideScript : CScriptBase
    {
        public CHideScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Parameters come in triples: sprite type, model id, and a visibility flag where any
        /// nonzero value shows the model. A trailing group of one or two values is
        /// ignored.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length >= 3)
            {
                for (int i = 0; i + 2 < arrParas.Length; i += 3)
                {
                    int nSpriteType = Convert.ToInt32(arrParas[i]);
                    int nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);
                    // An unknown type code or a missing sprite comes back null and that group is
                    // skipped.
                    CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite != null)
                    {
                        // Unlike the type and id, which go through Convert.ToInt32, the flag uses
                        // int.Parse, so a null flag string throws here instead of reading as 0.
                        aRoamSprite.ModelComponent.ChangeVisible(int.Parse(arrParas[i + 2]) != 0);
                    }
                }
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// UI显示脚本
    /// </summary>
    class CUILevelScript : CScriptBase
    {
        public CUILevelScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Folds each listed UI number n into a bit mask as 1 &lt;&lt; n, e.g. "1","3" gives 2 | 8
        /// = 10. A -1 or 0 anywhere stops the loop at once with the mask set to that value. C#
        /// masks shift counts to five bits, so 33 acts like 1.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            int UILevel = 0;
            for (int i = 0; i < arrParas.Length; i++)
            {
                int nUI = Convert.ToInt32(arrParas[i]);
                if (nUI == -1)
                {
                    UILevel = -1;
                    return;
                }
                if (nUI == 0)
                {
                    UILevel = 0;
                    return;
                }
                else
                {
                    nUI = 1 << nUI;
                    UILevel |= nUI;
                }
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 精灵播放
    /// </summary>
    class CSpritePlayScript : CScriptBase
    {
        public CSpritePlayScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Groups of three: sprite type, model id and an animator state name handed to AnimatorPlay
        /// with true. A null array or fewer than three values does nothing, a trailing partial
        /// group is ignored, and sprites that are not found are skipped.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas == null || arrParas.Length < 3)
            {
                return;
            }

            for (int i = 0; i + 2 < arrParas.Length; i += 3)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if(aRoamSprite == null)
                {
                    continue;
                }

                aRoamSprite.ModelComponent.AnimatorPlay(arrParas[i + 2], true);
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 延时脚本
    /// </summary>
    class CDelayScript : CScriptBase
    {
        /// <summary>
        /// Deadline in CTools.TickCount units: Enter adds the single parameter to the current
        /// count, e.g. a count of 5000 and "1500" give 6500, and Update passes once the count
        /// reaches it. With any other parameter count the field keeps its previous value, 0 on a
        /// new instance.
        /// </summary>
        int m_nCheckTime;

        public CDelayScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length == 1)
            {
                m_nCheckTime = CTools.TickCount() + Convert.ToInt32(arrParas[0]);
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            if (CTools.TickCount() >= m_nCheckTime)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 延时脚本
    /// </summary>
    class CDelayTwoScript : CScriptBase
    {
        /// <summary>
        /// Remaining time, counted down by Time.deltaTime on each Update, so it is measured in
        /// seconds of scaled game time; "1.5" ends after about one and a half seconds. A value of 0
        /// or less, or a new instance given other than one parameter, ends on the first Update.
        /// </summary>
        float m_nCheckTime;

        public CDelayTwoScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length == 1)
            {
                m_nCheckTime = float.Parse(arrParas[0], System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            m_nCheckTime -= Time.deltaTime;
            if (m_nCheckTime <= 0)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 打开UI界面
    /// </summary>
    class COpenUIScript : CScriptBase
    {
        public COpenUIScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Reads a UI type and up to two integer parameters that default to 0 when absent, then
        /// opens that UI through CGameMaster's module with an empty string. Values beyond the third
        /// are ignored.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length >= 1)
            {
                int nUIType = Convert.ToInt32(arrParas[0]);
                int nUIParam1 = 0;
                int nUIParam2 = 0;
                if (arrParas.Length >= 2)
                {
                    nUIParam1 = Convert.ToInt32(arrParas[1]);
                }
                if (arrParas.Length >= 3)
                {
                    nUIParam2 = Convert.ToInt32(arrParas[2]);
                }

                //更换模型，需等传送到新服务器后再打开
                if (nUIType == 1006)
                {
                    // Type 1006 opens only while IsInJumpOverServer is true. Otherwise nothing is
                    // opened and nothing is queued by this step.
                    if (CGameMaster.Instance.IsInJumpOverServer)
                    {
                        CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)nUIType, nUIParam1, nUIParam2, "");
                    }
                }
                else
                {
                    CGameMaster.Instance.MoudlePlay.OpenUiForType((E_UIForType)nUIType, nUIParam1, nUIParam2, "");
                }
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 播放相机动画
    /// </summary>
    class CCameraAnimationScript : CScriptBase
    {
        public CCameraAnimationScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Requires exactly eleven values in this order: x, y, z, lastTime, centerDest, leftShift,
        /// downShift, changeType, changeSpeed, backType, backSpeed. Floats use the invariant
        /// culture. The values are copied unchanged into an SChangeViewAngleMsg164 for the world's
        /// PlayCameraAnimation, and any other count does nothing.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length == 11)
            {
                float x = Convert.ToSingle(arrParas[0], System.Globalization.CultureInfo.InvariantCulture);
                float y = Convert.ToSingle(arrParas[1], System.Globalization.CultureInfo.InvariantCulture);
                float z = Convert.ToSingle(arrParas[2], System.Globalization.CultureInfo.InvariantCulture);
                // An x of 10001 replaces all three coordinates with the self sprite's position
                // converted to server coordinates, so the given y and z are then ignored.
                if (x == 10001)
                {
                    Vector3 v3 = MoudlePlay.World.GetServerPosByUnity(MoudlePlay.World.Self.Position);
                    x = v3.x;
                    y = v3.y;
                    z = v3.z;
                }

                int lastTime = Convert.ToInt32(arrParas[3]);
                float centerDest = Convert.ToSingle(arrParas[4], System.Globalization.CultureInfo.InvariantCulture);
                float leftShift = Convert.ToSingle(arrParas[5], System.Globalization.CultureInfo.InvariantCulture);
                float downShift = Convert.ToSingle(arrParas[6], System.Globalization.CultureInfo.InvariantCulture);
                int changeType = Convert.ToInt32(arrParas[7]);
                float changeSpeed = Convert.ToSingle(arrParas[8], System.Globalization.CultureInfo.InvariantCulture);
                int backType = Convert.ToInt32(arrParas[9]);
                float backSpeed = Convert.ToSingle(arrParas[10], System.Globalization.CultureInfo.InvariantCulture);
                SChangeViewAngleMsg164 changeView = new SChangeViewAngleMsg164();
                changeView.x = x;
                changeView.y = y;
                changeView.z = z;
                changeView.lastTime =lastTime;
                changeView.centerDest = centerDest;
                changeView.leftShift = leftShift;
                changeView.downShift = downShift;
                changeView.changeType = changeType;
                changeView.changeSpeed = changeSpeed;
                changeView.backType = backType;
                changeView.backSpeed = backSpeed; 
                CGameMaster.Instance.MoudlePlay.World.PlayCameraAnimation(changeView);
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 播放相机动画（第二摄像机）
    /// </summary>
    class CCameraAnimationTwoScript : CScriptBase
    {
        public CCameraAnimationTwoScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override void Enter(params string[] arrParas)
        {
            // Takes the same first eleven values as CCameraAnimationScript plus a UI group number
            // at index 11. Unlike that step it accepts twelve or more values, and anything past
            // index 11 counts only toward the length.
            if (arrParas.Length >= 12)
            {
                float x = Convert.ToSingle(arrParas[0], System.Globalization.CultureInfo.InvariantCulture);
                float y = Convert.ToSingle(arrParas[1], System.Globalization.CultureInfo.InvariantCulture);
                float z = Convert.ToSingle(arrParas[2], System.Globalization.CultureInfo.InvariantCulture);
                // Same 10001 substitution with the self sprite's server position as in the
                // single-camera step.
                if (x == 10001)
                {
                    Vector3 v3 = MoudlePlay.World.GetServerPosByUnity(MoudlePlay.World.Self.Position);
                    x = v3.x;
                    y = v3.y;
                    z = v3.z;
                }

                int lastTime = Convert.ToInt32(arrParas[3]);
                float centerDest = Convert.ToSingle(arrParas[4], System.Globalization.CultureInfo.InvariantCulture);
                float leftShift = Convert.ToSingle(arrParas[5], System.Globalization.CultureInfo.InvariantCulture);
                float downShift = Convert.ToSingle(arrParas[6], System.Globalization.CultureInfo.InvariantCulture);
                int changeType = Convert.ToInt32(arrParas[7]);
                float changeSpeed = Convert.ToSingle(arrParas[8], System.Globalization.CultureInfo.InvariantCulture);
                int backType = Convert.ToInt32(arrParas[9]);
                float backSpeed = Convert.ToSingle(arrParas[10], System.Globalization.CultureInfo.InvariantCulture);
                SChangeViewAngleMsg164 changeView = new SChangeViewAngleMsg164();
                changeView.x = x;
                changeView.y = y;
                changeView.z = z;
                changeView.lastTime = lastTime;
                changeView.centerDest = centerDest;
                changeView.leftShift = leftShift;
                changeView.downShift = downShift;
                changeView.changeType = changeType;
                changeView.changeSpeed = changeSpeed;
                changeView.backType = backType;
                changeView.backSpeed = backSpeed;
                bool bForBattle = true;
                BomberUiLogicBase.E_UIGroup eForGroup = (BomberUiLogicBase.E_UIGroup)Convert.ToInt32(arrParas[11]);
                // Any thirteenth value, whatever its content, turns bForBattle off: twelve values
                // pass true, and thirteen or more pass false.
                if (arrParas.Length >= 13)
                {
                    bForBattle = false;
                }
                CGameMaster.Instance.MoudlePlay.World.PlayCameraAnimationTwo(changeView, bForBattle, eForGroup);
            }
        }

        public override void Exit()
        {

        }

        public override bool Update()
        {
            return true;
        }
    }

    /// <summary>
    /// 修改运动速度  
    /// </summary>
    class CSpeedScript : CScriptBase
    {
        public CSpeedScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
            

        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Groups of three: sprite type, model id and a speed written into the sprite's E_Speed
        /// fight property with the invariant culture. Length / 3 drops a trailing partial group,
        /// e.g. seven values make two groups.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            for (int i = 0; i < arrParas.Length / 3; i++)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i * 3]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i * 3 + 1]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    aRoamSprite.MechPropertyFight[CPropertyFightMechanism.TPropertyType.E_Speed] =
                        Convert.ToSingle(arrParas[i * 3 + 2], System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 角色移动
    /// </summary>
    class CMoveToScript : CScriptBase
    {
        /// <summary>
        /// Reused target vector; only x and z come from parameters, so y keeps its previous value,
        /// 0 on a new instance. Vector3 is a value type, so each path request receives its own
        /// copy.
        /// </summary>
        private Vector3 v3T = Vector3.zero;
        /// <summary>
        /// What Update returns; it stays false while any path request started in Enter is still
        /// pending.
        /// </summary>
        private bool m_bCanPass = false;
        /// <summary>
        /// Path requests still pending; OnFindPathEnd removes each one as it ends, and the step
        /// opens when the list is empty.
        /// </summary>
        private List<CSPFindPath> m_ltFindPathPara = new List<CSPFindPath>();

        public CMoveToScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
            
        }

        public override bool Update()
        {
            return m_bCanPass;
        }

        /// <summary>
        /// Groups of four: sprite type, model id, x and z. Each found sprite gets this step's
        /// path-end handler and a system-level path request. The request's UD_PARA carries the
        /// sprite so the handler can unsubscribe it.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            for (int i = 0; i < arrParas.Length / 4; i++)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i * 4]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i * 4 + 1]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    // Stops the sprite first, so any movement already in progress is halted before
                    // the path request is applied.
                    aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop,null);
                    v3T.x = Convert.ToSingle(arrParas[i * 4 + 2], System.Globalization.CultureInfo.InvariantCulture);
                    v3T.z = Convert.ToSingle(arrParas[i * 4 + 3], System.Globalization.CultureInfo.InvariantCulture);

                    CSPFindPath aFindPathPara = new CSPFindPath(0, E_FindPathLevel.System, v3T);
                    aFindPathPara.UD_PARA = aRoamSprite;
                    aRoamSprite.Controller.EventFindPathEnd += OnFindPathEnd;
                    aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.FindPath, aFindPathPara);

                    m_ltFindPathPara.Add(aFindPathPara);
                }
            }

            //自己点击立即移动，自动脚本延迟移动
            if(m_ltFindPathPara.Count > 0)
            {
                m_bCanPass = false;
            }
            else
            {
                m_bCanPass = true;
            }

            // A parameter count that is not a multiple of four lets the step pass at once even
            // with paths pending. For example, nine values start two moves, yet Update returns
            // true immediately.
            if(arrParas.Length % 4 > 0)
            {
                m_bCanPass = true;
            }
        }

        /// <summary>
        /// Runs on arrival and on failure alike; a failure is only logged, so a failed path still
        /// counts as finished for this step.
        /// </summary>
        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            if (!bArrive)
            {
                Debug.LogError("寻路失败");
            }

            if (aFindPathPara.UD_PARA != null)
            {
                CRoamSprite aRoamSprite = aFindPathPara.UD_PARA as CRoamSprite;
                if (aRoamSprite != null)
                {
                    aRoamSprite.Controller.EventFindPathEnd -= OnFindPathEnd;
                }
            }

            // Removing the ended request and checking for an empty list is what lets Update pass
            // once every sprite's path is over.
            m_ltFindPathPara.Remove(aFindPathPara as CSPFindPath);

            if (m_ltFindPathPara.Count == 0)
            {
                m_bCanPass = true;
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 停止移动
    /// </summary>
    class CStopMoveScript : CScriptBase
    {
        public CStopMoveScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            return true;
        }

        public override void Enter(params string[] arrParas)
        {
            for (int i = 0; i < arrParas.Length / 2; i++)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i * 2]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i * 2 + 1]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop, null);
                }
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 角色直线移动
    /// </summary>
    class CMoveToLineScript : CScriptBase
    {
        /// <summary>
        /// Reused target whose x and z come from parameters; y stays at its previous value, 0 on a
        /// new instance.
        /// </summary>
        private Vector3 v3T = Vector3.zero;
        private bool m_bCanPass = false;
        private List<Vector3> m_ltFindPathPara = new List<Vector3>();
        /// <summary>
        /// Sprites that were subscribed in Enter, kept so the handler can unsubscribe all of them
        /// at once.
        /// </summary>
        private List<CRoamSprite> m_ltRoamSprite = new List<CRoamSprite>();

        public CMoveToLineScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override bool Update()
        {
            return m_bCanPass;
        }

        /// <summary>
        /// Same four-value groups as CMoveToScript, but each sprite gets a straight Move control to
        /// the point instead of a path request. It still listens for EventFindPathEnd to count the
        /// moves that have ended.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            for (int i = 0; i < arrParas.Length / 4; i++)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i * 4]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i * 4 + 1]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Stop, null);
                    v3T.x = Convert.ToSingle(arrParas[i * 4 + 2], System.Globalization.CultureInfo.InvariantCulture);
                    v3T.z = Convert.ToSingle(arrParas[i * 4 + 3], System.Globalization.CultureInfo.InvariantCulture);

                    aRoamSprite.Controller.EventFindPathEnd += OnFindPathEnd;
                    //上一个坐标距离没变化或者小于停止距离，立即移动到目标点不触发寻路到达          
                    aRoamSprite.Controller.ApplyControl(CControllerBase.E_ControlType.Move, v3T);
                    m_ltFindPathPara.Add(v3T);
                    m_ltRoamSprite.Add(aRoamSprite);
                }
            }

            //自己点击立即移动，自动脚本延迟移动
            if (m_ltFindPathPara.Count > 0)
            {
                m_bCanPass = false;
            }
            else
            {
                m_bCanPass = true;
            }

            // As in CMoveToScript, a count that is not a multiple of four lets the step pass at
            // once.
            if (arrParas.Length % 4 > 0)
            {
                m_bCanPass = true;
            }
        }

        void OnFindPathEnd(bool bArrive, CFindPathParaBase aFindPathPara)
        {
            // Removes the oldest entry, not the entry of the sprite that arrived, so only the
            // count matters. Once the count reaches zero the handler unsubscribes from every sprite.
            m_ltFindPathPara.RemoveAt(0);
            if (m_ltFindPathPara.Count == 0)
            {
                m_bCanPass = true;
                for (int i = 0; i < m_ltRoamSprite.Count; i++)
                {
                    m_ltRoamSprite[i].Controller.EventFindPathEnd -= OnFindPathEnd;
                }
                m_ltRoamSprite.Clear();
            }
        }

        public override void Exit()
        {

        }
    }

    class CTalkScript : CScriptBase
    {
        public CTalkScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
           
        }

        /// <summary>
        /// Seconds left before Update passes. Mode 2 sets it from the fourth value, mode 1 sets it
        /// to 0 when it opens a dialogue, and other cases keep the previous value, 0 on a new
        /// instance.
        /// </summary>
        float m_time;

        public override bool Update()
        {
            m_time -= Time.deltaTime;
            if (m_time <= 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Needs at least four values: a mode, a speaker id, the text and a time. Mode 1 opens the
        /// small talk UI with one line whose playTime is parsed as an integer. Mode 2 shows a chat
        /// bubble and waits for the time, read as float seconds. Separately, with seven or more
        /// values, indexes 4 to 6 give a sprite type, model id and SourceData id whose effect is
        /// attached to that sprite.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas != null && arrParas.Length >= 4)
            {
                int nIsSelf = int.Parse( arrParas[0]);
                //说话内容
                if (nIsSelf == 1)
                {
                    // A positive id looks up NpcData for the speaker's model and name, and an
                    // unknown NPC id opens nothing. Zero or a negative id speaks as the self
                    // sprite, with model id 0 and the self sprite's name.
                    if (int.Parse(arrParas[1]) > 0)
                    {
                        NpcData AiFind = null;
                        AData<NpcData>.Dict.TryGetValue(int.Parse(arrParas[1]), out AiFind);
                        if (AiFind != null)
                        {
                            TalkData[] aTalkData = new TalkData[1];
                            aTalkData[0] = new TalkData();
                            aTalkData[0].modelId = AiFind.nMod;
                            aTalkData[0].speakerTxt = AiFind.name;
                            aTalkData[0].contentTxt = arrParas[2];
                            aTalkData[0].playTime = int.Parse(arrParas[3]);
                            m_time = 0;
                            MoudlePlay.NpcTalkSmallUi.BossOpen(aTalkData, StartDialogue);
                        }
                    }
                    else
                    {
                        CPlayerSelfSprite self = MoudlePlay.World.Self;                       
                        if (self != null)
                        {                         
                            TalkData[] aTalkData = new TalkData[1];
                            aTalkData[0] = new TalkData();
                            aTalkData[0] = new TalkData();
                            aTalkData[0].modelId = 0;
                            aTalkData[0].speakerTxt = self.Name;           
                            aTalkData[0].contentTxt = arrParas[2];
                            aTalkData[0].playTime = int.Parse( arrParas[3]);
                            m_time = 0;
                            MoudlePlay.NpcTalkSmallUi.BossOpen(aTalkData, StartDialogue);
                        }
                    }
                    
                }
                else if (nIsSelf == 2)
                {
                    // The wait is set before the speaker is resolved, so it applies even when no
                    // bubble is shown.
                    m_time =float.Parse( arrParas[3], System.Globalization.CultureInfo.InvariantCulture);
                    
                    // Speaker -1 is the self sprite; any other id is looked up as an NPC (type 4)
                    // by model id. A bubble is raised only when EventChatBubble has a handler and
                    // the text is not empty.
                    if (int.Parse(arrParas[1]) == -1)
                    {
                        CPlayerSelfSprite self = MoudlePlay.World.Self;
                        if (self != null)
                        {
                            if (MoudlePlay != null && MoudlePlay.EventChatBubble != null
                            && !string.IsNullOrEmpty(arrParas[2]))
                            {
                                MoudlePlay.EventChatBubble(arrParas[2], self.SpriteId);
                            }
                        }
                    }
                    else
                    {
                        CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, 4, int.Parse(arrParas[1]));
                        if (aRoamSprite != null)
                        {
                            if (MoudlePlay != null && MoudlePlay.EventChatBubble != null
                            && !string.IsNullOrEmpty(arrParas[2]))
                            {
                                MoudlePlay.EventChatBubble(arrParas[2], aRoamSprite.SpriteId);
                            }
                        }
                    }
                }
            }
            //播特效
            if (arrParas != null && arrParas.Length >= 7)
            {               
                int nSpriteType = Convert.ToInt32(arrParas[4]);
                int nSpriteTPId = Convert.ToInt32(arrParas[5]);
                int nSourceId   = Convert.ToInt32(arrParas[6]);
                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    SourceData data = null;
                    // A SourceData id that is not in the table attaches nothing.
                    AData<SourceData>.Dict.TryGetValue(nSourceId, out data);
                    if(data!=null)
                    {
                        aRoamSprite.ModelComponent.AddArtEffect(data.SourcePath, 0, Vector3.zero, false);
                    }
                }
            }
        }

        /// <summary>
        /// Empty callback for BossOpen. The step does not wait on it, because mode 1 sets m_time to
        /// 0 and Update passes on the first call.
        /// </summary>
        void StartDialogue()
        {

        }

        public override void Exit()
        {

        }
    }

    class CFollowSprite : CScriptBase
    {
        public CFollowSprite(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Groups of four: the follower's type and id, then the leader's type and id. A follower
        /// that is not found is skipped.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas != null && arrParas.Length >= 4)
            {

                for (int i = 0; i + 3 < arrParas.Length; i += 4)
                {
                    int nSpriteType = Convert.ToInt32(arrParas[i]);
                    int nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);
                    CRoamSprite aRoamSprite1 = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);

                    nSpriteType = Convert.ToInt32(arrParas[i + 2]);
                    nSpriteTPId = Convert.ToInt32(arrParas[i + 3]);
                    CRoamSprite aRoamSprite2 = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite1 != null)
                    {
                        // The leader lookup may return null, and that value is still handed to
                        // FollowSprite unchanged.
                        aRoamSprite1.Controller.ApplyControl(CControllerBase.E_ControlType.FollowSprite, aRoamSprite2);
                    }
                }
            }
        }

        public override void Exit()
        {

        }
    }

    class CStopFollowSprite : CScriptBase
    {
        public CStopFollowSprite(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Pairs of sprite type and model id; sprites that are not found are skipped.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas != null && arrParas.Length >= 2)
            {
                for (int i = 0; i + 1 < arrParas.Length; i += 2)
                {
                    int nSpriteType = Convert.ToInt32(arrParas[i]);
                    int nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);
                    CRoamSprite aRoamSprite1 = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite1 != null)
                    {
                        aRoamSprite1.Controller.ApplyControl(CControllerBase.E_ControlType.StopFollow, null);
                    }
                }
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// Sends a task-commit message and passes only after a matching successful reply. Until then,
    /// Update resends the message on a tick interval.
    /// </summary>
    public class CSubmitTaskScript : CScriptBase
    {
        /// <summary>
        /// Task id to commit. Enter changes it only for a single positive value; otherwise the
        /// previous id is kept, 0 on a new instance. With 0, nothing is sent and Update keeps
        /// returning false.
        /// </summary>
        private int m_nTaskSubmit;
        private bool m_bCanPass = false;
        private int m_nSyncTime;//最后一次重发时间
        /// <summary>
        /// A single message object is reused for every send, and taskId is refreshed before each
        /// one.
        /// </summary>
        private CCommitTaskMsg327 msg = new CCommitTaskMsg327();
        public CSubmitTaskScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override bool Update()
        {
            if (!m_bCanPass)
            {
                //超过一秒重发一次
                if (CTools.TickCount() - m_nSyncTime >= 1000)
                {
                    SyncToServer();
                }
            }
            return m_bCanPass;
        }

        /// <summary>
        /// Resets m_bCanPass and sends right away, so the first attempt does not wait for Update's
        /// interval. A value of 7000009 also sets the script logic's IsGodDataEnd flag before
        /// sending.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            m_bCanPass = false;

            if (arrParas != null && arrParas.Length == 1)
            {
                int nTaskSubmit = Convert.ToInt32(arrParas[0]);
                if (nTaskSubmit == 7000009)
                {
                    MoudlePlay.LogicScript.IsGodDataEnd = true;
                }
                
                if (nTaskSubmit > 0)
                {
                    m_nTaskSubmit = nTaskSubmit;
                }
            }

            SyncToServer();
        }

        /// <summary>
        /// Stamps the send time even when no task id is set, so Update's retry timer restarts
        /// either way. When an id is set, it sends the message and removes, then re-adds, the
        /// OnCommitResult callback for message 328, so a resend does not register it on top of the
        /// existing one.
        /// </summary>
        void SyncToServer()
        {
            m_nSyncTime = CTools.TickCount();
            if (m_nTaskSubmit > 0)
            {
                msg.taskId = m_nTaskSubmit;
                ATPackage.Instance.SendToServer(msg, CGameMaster.Instance.NetGame, null);
                ATPackage.Instance.UnregistResponseCallBack<SCommitTaskResultMsg328>(328, OnCommitResult);
                ATPackage.Instance.RegistResponseCallback<SCommitTaskResultMsg328>(328, OnCommitResult);
            }
        }

        /// <summary>
        /// Only a successful reply for the current task id lets the step pass and drops the
        /// callback. Failed replies, or replies for other tasks, are ignored and resending
        /// continues.
        /// </summary>
        private void OnCommitResult(SCommitTaskResultMsg328 obj)
        {
            if (obj.result && obj.taskId == m_nTaskSubmit)
            {
                m_bCanPass = true;
                ATPackage.Instance.UnregistResponseCallBack<SCommitTaskResultMsg328>(328, OnCommitResult);
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 开启子弹时间
    /// </summary>
    class CBulletTimeScript : CScriptBase
    {
        public CBulletTimeScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Passes the first parameter string unchanged to CGameMaster.PlayBullet; any other values
        /// are ignored.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            CGameMaster.Instance.PlayBullet(arrParas[0]);
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 开启或结束子弹时间
    /// </summary>
    class CBulletTimeLockScript : CScriptBase
    {
        public CBulletTimeLockScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            return true;
        }

        public override void Enter(params string[] arrParas)
        {
            // Only an integer 1 passes true to AddBulletLock; any other integer passes false.
            if (int.Parse(arrParas[0]) == 1)
            {
                CGameMaster.Instance.AddBulletLock(true);   //开启子弹时间
            }
            else
            {
                CGameMaster.Instance.AddBulletLock(false); //结束子弹时间
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 关卡特效设置开关（危险区、离子云、导弹等）
    /// </summary>
    class COrganSwitchScript : CScriptBase
    {
        public COrganSwitchScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        /// <summary>
        /// Running maximum of each group's third value across groups and across Enter calls on this
        /// instance. For example, 2.5 followed by 1.0 leaves 2.5; the shown code never resets it.
        /// </summary>
        float time = 0f;

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Groups of three: organ model id, a secondary-status number cast to
        /// E_Organ_SecondaryStatus, and a float. Every organ sprite with that model id gets the
        /// status switched on with true. A trailing partial group is ignored.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length >= 3)
            {
                for (int i = 0; i + 2 < arrParas.Length; i += 3)
                {
                    int nModelId = int.Parse(arrParas[i]);
                    int nEffectType = int.Parse(arrParas[i + 1]);
                    float f = float.Parse(arrParas[i + 2], System.Globalization.CultureInfo.InvariantCulture);
                    if (f > time)
                    {
                        time = f;
                    }
                    List<COrganSpriteBase> ltOrganSpriteBase = MoudlePlay.World.GetOrganSpriteListByModelId(nModelId);
                    for (int j = 0; j < ltOrganSpriteBase.Count; j++)
                    {
                        ltOrganSpriteBase[j].ChangeOrganSecondryStatus((COrganSpriteBase.E_Organ_SecondaryStatus)nEffectType, true);
                    }
                }
            }
        }

        public override void Exit()
        {

        }
    }

    class CUseSkillScript : CScriptBase
    {
        public CUseSkillScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }
        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Has the self sprite use the skill whose id is the first value, passing false as
        /// UseSkill's second argument. Nothing happens without a self sprite.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            CPlayerSelfSprite self = MoudlePlay.World.Self;
            if (self != null)
            {
                int sillId = int.Parse(arrParas[0]);
                self.UseSkill(sillId, false);
            }
        }

        public override void Exit()
        {

        }
    }

    class CSpriteRotationScript : CScriptBase
    {
        public CSpriteRotationScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {

        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Groups of five: sprite type, model id, then Euler angles x, y and z in degrees for
        /// Quaternion.Euler, read with the invariant culture. SyncRot on the move component runs
        /// before the new rotation is assigned. Length / 5 drops a trailing partial group.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            for (int i = 0; i < arrParas.Length / 5; i++)
            {
                int nSpriteType = Convert.ToInt32(arrParas[i * 5]);
                int nSpriteTPId = Convert.ToInt32(arrParas[i * 5 + 1]);

                CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                if (aRoamSprite != null)
                {
                    aRoamSprite.MoveComponent.SyncRot();
                    aRoamSprite.TransRotation = Quaternion.Euler(float.Parse(arrParas[i * 5 + 2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[i * 5 + 3], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[i * 5 + 4], System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }

        public override void Exit()
        {

        }
    }

    /// <summary>
    /// 怪物死亡
    /// </summary>
    class CMonsterDeathScript : CScriptBase
    {
        private CRoamSprite aRoamSprite;
        public CMonsterDeathScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            //没配死亡检测说明直接过
            if (aRoamSprite == null)
            {
                return true;
            }
            if (aRoamSprite.MechStatus.Status == CSpriteStatusMechanism.T_SpriteStatus.E_Dead)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Exactly two values, sprite type and model id, choose the sprite whose E_Dead status
        /// Update waits for. The lookup is not limited to monsters, and any other count leaves the
        /// field as it was.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length == 2)
            {
                int nSpriteType = Convert.ToInt32(arrParas[0]);
                int nSpriteTPId = Convert.ToInt32(arrParas[1]);
                aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
            }
        }

        public override void Exit()
        {

        }
    }

    class ChangeControllerScript : CScriptBase
    {
        /// <summary>
        /// What Update returns; it is set once any sprite has had its ControlBy changed.
        /// </summary>
        private bool key = false;
        CRoamSprite aRoamSprite;
        /// <summary>
        /// These fields hold only the last group read by Enter, so Update can retry only that
        /// sprite.
        /// </summary>
        int nSpriteType;
        int nSpriteTPId;
        int nControlBy;
        public ChangeControllerScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        /// <summary>
        /// Returns key, so the step passes as soon as any group succeeded. While the last group's
        /// sprite is still missing, each call looks it up again and applies nControlBy once it is
        /// found. If no group was read, nSpriteType stays 0, nothing is retried, and Update keeps
        /// returning false.
        /// </summary>
        public override bool Update()
        {
            if (aRoamSprite == null)
            {
                if (nSpriteType != 0)
                {
                    aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite != null)
                    {
                        aRoamSprite.ControlBy = (CActor.E_ControlBy)nControlBy;
                        key = true;
                    }
                }
            }

            return key;
        }

        /// <summary>
        /// Groups of three: sprite type, model id and a number cast to CActor.E_ControlBy. Each
        /// found sprite gets that control mode at once, and a trailing partial group is ignored.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length >= 3)
            {
                for (int i = 0; i + 2 < arrParas.Length; i += 3)
                {
                    nSpriteType = Convert.ToInt32(arrParas[i]);
                    nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);
                    nControlBy = Convert.ToInt32(arrParas[i + 2]);
                    aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite != null)
                    {
                        aRoamSprite.ControlBy = (CActor.E_ControlBy)nControlBy;
                        key = true;
                    }
                }
            }
        }

        public override void Exit()
        {

        }
    }

    class CDirectPullPositionScript : CScriptBase
    {
        public CDirectPullPositionScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Groups of five: sprite type, model id and an x, y, z in server space. The point is
        /// converted to Unity space, passed through CEngineTools.GetScenePos with false, and
        /// assigned to Position, so the sprite is placed directly without a movement control.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length >= 5)
            {
                for (int i = 0; i + 4 < arrParas.Length; i += 5)
                {
                    int nSpriteType = Convert.ToInt32(arrParas[i]);
                    int nSpriteTPId = Convert.ToInt32(arrParas[i + 1]);

                    CRoamSprite aRoamSprite = CScriptTools.GetRoamSprite(MoudlePlay, nSpriteType, nSpriteTPId);
                    if (aRoamSprite != null)
                    {
                        Vector3 pos = new Vector3(float.Parse(arrParas[i + 2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[i + 3], System.Globalization.CultureInfo.InvariantCulture), float.Parse(arrParas[i + 4], System.Globalization.CultureInfo.InvariantCulture));
                        pos = MoudlePlay.World.GetUnityPosByServer(pos);
                        pos = CEngineTools.GetScenePos(pos, false);
                        aRoamSprite.Position = pos;
                    }
                }
            }
        }

        public override void Exit()
        {

        }
    }

    class CNoviceGuideScript : CScriptBase
    {
        public CNoviceGuideScript(CMoudlePlay aMoudlePlay)
            : base(aMoudlePlay)
        {
        }

        public override bool Update()
        {
            return true;
        }

        /// <summary>
        /// Exactly one value is pushed as a guide key with E_GuideType.CONSTRAINT; any other count
        /// does nothing.
        /// </summary>
        public override void Enter(params string[] arrParas)
        {
            if (arrParas.Length == 1)
            {
                MoudlePlay.UIGuideLogic.PushGuide(arrParas[0], E_GuideType.CONSTRAINT);
            }
        }

        public override void Exit()
        {

        }
    }
} 
