/*
 * Runs queued script operations one after another for the play module. Callers enqueue operation
 * codes with string parameters, GetScript turns each code into a fresh script object, and Update
 * enters, polls and exits those scripts in order, with one running at a time. When the queue is
 * empty and a random pool has been set, a countdown picks one pool entry at random and enters it.
 * RunScript and QueueBrokRunScript call Update(0f) so work starts at once, and ClearQueue abandons
 * the queue and resets camera, player control and UI state.
 */
using System;
using System.Collections.Generic;

//通用脚本逻辑类
namespace RENLABEX.Game
{

    //脚本显示 为模型播放动作
    public class CLogicScript : CLogicBase
    {
        /// <summary>
        /// Play module passed to every script this class creates, and used by ClearQueue to reach
        /// the world, camera and joystick UI.
        /// </summary>
        private CMoudlePlay m_aMoudlePlay;

        //操作队列
        Queue<COprate> m_queue = new Queue<COprate>();

        //当前脚本
        CScriptBase m_aCurScript = null;


        //开始投掷技能事件
        public bool EventSlingEnd = false;
        /// <summary>
        /// Parameterless callback signature shared by the sling, speel and failure events below.
        /// </summary>
        public delegate void DelegateSlingEnd();
        public DelegateSlingEnd EventSlingStart = null;

        public DelegateSlingEnd EventSpeelEnd = null;



        //技能弹飞玩家失败事件
        public DelegateSlingEnd EventSlingEndHubayi = null;

        //技能攻击玩家胖子失败
        public DelegateSlingEnd EventSlingEndWangpangzi = null;

        /// <summary>
        /// Pool entry picked at random; QueueBrokScript runs it and sets this back to null straight
        /// away.
        /// </summary>
        private COprate m_aCurQueueBrokScript = null;

        /// <summary>
        /// Seconds left before the next random pool entry runs; reset to 10 whenever the pool is
        /// set or an entry runs.
        /// </summary>
        private float m_fQueueBrokTime = 10f;
        /// <summary>
        /// Random pool set by QueueBrokRunScript; RunScript sets it to null, which stops the random
        /// runs.
        /// </summary>
        private COprate[] m_Brokenmouth;
        /// <summary>
        /// Set to true by ClearQueue; this class never sets it back to false.
        /// </summary>
        public bool IsGodDataEnd;
        /// <summary>
        /// 点击跳过需要清空队列
        /// </summary>
        public bool ClearKey;
        public CLogicScript(CMoudlePlay aMoudlePlay)
        {
            m_aMoudlePlay = aMoudlePlay;
        }

        /// <summary>
        /// Maps an operation code to a new script instance bound to the play module. Because each
        /// call makes a fresh object, no state carries over between runs. A code without a case
        /// returns null, and DequeueScript and QueueBrokScript skip a null result.
        /// </summary>
        public CScriptBase GetScript(E_Oprate eOp)
        {
            CScriptBase aScript = null;
            switch (eOp)
            {
                //精灵播放
                case E_Oprate.SpritePlay:
                    aScript = new CSpritePlayScript(m_aMoudlePlay);
                    break;
                case E_Oprate.RoleVisible:
                    aScript = new CRoleVisibleScript(m_aMoudlePlay);
                    break;
                //打开UI
                case E_Oprate.OpenUI:
                    aScript = new COpenUIScript(m_aMoudlePlay);
                    break;
                //延时
                case E_Oprate.Delay:
                    aScript = new CDelayScript(m_aMoudlePlay);
                    break;
                //UI层级
                case E_Oprate.UILevel:
                    aScript = new CUILevelScript(m_aMoudlePlay);
                    break;
                //镜头动画1
                case E_Oprate.CameraAnimation:
                    aScript = new CCameraAnimationScript(m_aMoudlePlay);
                    break;
                //镜头动画2
                case E_Oprate.CameraAnimationTwo:
                    aScript = new CCameraAnimationTwoScript(m_aMoudlePlay);
                    break;
                //移动到
                case E_Oprate.MoveTo:
                    aScript = new CMoveToScript(m_aMoudlePlay);
                    break;
                //提交任务
                case E_Oprate.SubmitTask:
                    aScript = new CSubmitTaskScript(m_aMoudlePlay);
                    break;
                //对话
                case E_Oprate.Talk:
                    aScript = new CTalkScript(m_aMoudlePlay);
                    break;
                //跟随玩家
                case E_Oprate.FollowSprite:
                    aScript = new CFollowSprite(m_aMoudlePlay);
                    break;
                //停止跟随玩家
                case E_Oprate.StopFollow:
                    aScript = new CStopFollowSprite(m_aMoudlePlay);
                    break;
                //开启 关闭开关
                case E_Oprate.OrganSwitch:
                    aScript = new COrganSwitchScript(m_aMoudlePlay);
                    break;
                //进入 退出 子弹时间
                case E_Oprate.BulletTime:
                    aScript = new CBulletTimeScript(m_aMoudlePlay);
                    break;
                //子弹时间 探险 锁
                case E_Oprate.BulletTimeLock:
                    aScript = new CBulletTimeLockScript(m_aMoudlePlay);
                    break;
                //使用技能
                case E_Oprate.UseSkill:
                    aScript = new CUseSkillScript(m_aMoudlePlay);
                    break;
                //精灵移动速度
                case E_Oprate.SpriteSpeed:
                    aScript = new CSpeedScript(m_aMoudlePlay);
                    break;
                //精灵旋转
                case E_Oprate.SpriteRotation:
                    aScript = new CSpriteRotationScript(m_aMoudlePlay);
                    break;
                //怪物死亡
                case E_Oprate.MonsterDeath:
                    aScript = new CMonsterDeathScript(m_aMoudlePlay);
                    break;
                //移动到线
                case E_Oprate.MoveToLine:
                    aScript = new CMoveToLineScript(m_aMoudlePlay);
                    break;

                case E_Oprate.ChangeController:
                    aScript = new ChangeControllerScript(m_aMoudlePlay);
                    break;
                case E_Oprate.DirectPullPosition:
                    aScript = new CDirectPullPositionScript(m_aMoudlePlay);
                    break;
                case E_Oprate.NoviceGuide:
                    aScript = new CNoviceGuideScript(m_aMoudlePlay);
                    break;
                //建筑物 机关 开启 关闭 状态 
                case E_Oprate.OrganState:
                    aScript = new COrganStateScript(m_aMoudlePlay);
                    break;
                //隐藏脚本
                case E_Oprate.HideScript:
                    aScript = new CHideScript(m_aMoudlePlay);
                    break;
                //延时2 

                case E_Oprate.DelayTwo:
                    aScript = new CDelayTwoScript(m_aMoudlePlay);
                    break;
                //停止移动
                case E_Oprate.StopMove:
                    aScript = new CStopMoveScript(m_aMoudlePlay);
                    break;
                case E_Oprate.Add3DSoundEffect:
                    aScript = new CAdd3DSoundEffect(m_aMoudlePlay);
                    break;
                //移动到 结束相对 方向
                case E_Oprate.MoveToEndSetRotation:
                    aScript = new CMoveToEndSetRotationScript(m_aMoudlePlay);
                    break;
                //添加屏幕效果
                case E_Oprate.AddScreenEffect:
                    aScript = new CAddScreenEffect(m_aMoudlePlay);
                    break;
                //移除屏幕效果
                case E_Oprate.RemoveScreenEffect:
                    aScript = new CRemoveScreenEffect(m_aMoudlePlay);
                    break;
                //隐藏轮盘
                case E_Oprate.HideTheJoystick:
                    aScript = new CHideTheJoystick(m_aMoudlePlay);
                    break;
                //播放2D音效
                case E_Oprate.Add2DSoundEffect:
                    aScript = new CAdd2DSoundEffect(m_aMoudlePlay);
                    break;
                //影藏技能
                case E_Oprate.HideTheSkill:
                    aScript = new CHideTheSkill(m_aMoudlePlay);
                    break;
                //monster 版本3 弹射 被弹射
                case E_Oprate.MonsterSling:
                    aScript = new CMonsterSling(m_aMoudlePlay);
                    break;
                //strat 弹射 播放动作
                case E_Oprate.MonsterSpeel:
                    aScript = new CMonsterSpeel(m_aMoudlePlay);
                    break;
                //弹射脚本
                case E_Oprate.PlayerSling:
                    aScript = new CPlayerSling(m_aMoudlePlay);
                    break;
                //howing 动作
                case E_Oprate.PlayerSpeel:
                    aScript = new CPlayerSpeel(m_aMoudlePlay);
                    break;
                case E_Oprate.PlayMovie:
                    aScript = new CPlayMovie(m_aMoudlePlay);
                    break;
                case E_Oprate.SetSceneColour:
                    aScript = new CSetSceneColour(m_aMoudlePlay);
                    break;
                case E_Oprate.Add3DEffect:
                    aScript = new CAdd3DEffect(m_aMoudlePlay);
                    break;
                case E_Oprate.Remove3DEffect:
                    aScript = new CRemove3DEffect(m_aMoudlePlay);
                    break;
                //播放动作
                case E_Oprate.OrganPlayAnimator:
                    aScript = new COrganPlayAnimator(m_aMoudlePlay);
                    break;
                //   禁止玩家移动 允许移动
                case E_Oprate.MoveWSADKey:
                    aScript = new CMoveWSADKey(m_aMoudlePlay);
                    break;
                //开始技能投掷
                case E_Oprate.PlayerSlingStart:
                    aScript = new CPlayerSlingStart(m_aMoudlePlay);
                    break;
                case E_Oprate.SetShade:
                    aScript = new CSetShade(m_aMoudlePlay);
                    break;
                //关闭
                case E_Oprate.CloseUI:
                    aScript = new CCloseUI(m_aMoudlePlay);
                    break;
                //移除buff
                case E_Oprate.RemoveBuff:
                    aScript = new CRemoveBuff(m_aMoudlePlay);
                    break;
            }
            return aScript;
        }
        public override void Create()
        {
                base.Create();
        }


        public override void Release()
        {
            base.Release();
        }

        /// <summary>
        /// Takes the next operation off the queue, builds its script and calls Enter with the
        /// operation's parameters; the script's first Update happens on a later Update call, not
        /// here.
        /// </summary>
        private void DequeueScript()
        {
            if (m_queue.Count > 0)
            {
                var op = m_queue.Dequeue();
                if (op != null)
                {
                    m_aCurScript = GetScript(op.oprate);
                    if (m_aCurScript != null)
                    {
                        m_aCurScript.Enter(op.arrParas);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the picked pool entry by building and entering a new script. The script is not
        /// stored, so this class never calls its Update or Exit, and the countdown restarts at 10
        /// seconds.
        /// </summary>
        private void QueueBrokScript()
        {
            if (m_aCurQueueBrokScript != null)
            {
                var op = m_aCurQueueBrokScript;
                if (op != null)
                {
                    var script = GetScript(op.oprate);
                    if (script != null)
                    {
                        script.Enter(op.arrParas);
                    }
                }

                m_aCurQueueBrokScript = null;
                m_fQueueBrokTime = 10f;
            }
        }
        /// <summary>
        /// Each call either advances the queue or, once the queue is empty, finishes the last
        /// script and ticks the random countdown.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);


            if ( m_queue.Count > 0 )
            {
                if ( m_aCurScript != null )
                {
                    // Update returning true means the script is done; Exit runs before the next
                    // script is entered so their effects do not overlap.
                    if ( m_aCurScript.Update() )
                    {
                        m_aCurScript.Exit();
                        DequeueScript();
                    }
                }
                else
                {
                    // No script is running (first start, or an unmapped code), so start the next
                    // queued one.
                    DequeueScript();
                }
            }
            else
            {
                // The queue is drained: the last script is still polled until done, then the slot
                // is cleared so it is not polled again.
                if ( m_aCurScript != null && m_aCurScript.Update()  )
                {
                    m_aCurScript.Exit();
                    m_aCurScript = null;
                }

                // The countdown runs even while that last script is still playing.
                if (m_Brokenmouth != null && m_Brokenmouth.Length > 0 && m_aCurQueueBrokScript == null)
                {
                    // Uses Unity's frame delta rather than fDeltaTime, so the Update(0f) calls
                    // from RunScript and QueueBrokRunScript still take a frame's worth off the
                    // timer; at a steady 60 fps about 600 frames pass before an entry is picked.
                    m_fQueueBrokTime -= UnityEngine.Time.deltaTime;
                    if (m_fQueueBrokTime <= 0f)
                    {
                        // Random.Range with int arguments excludes the upper bound, so the index
                        // is always 0 to Length-1.
                        m_aCurQueueBrokScript = m_Brokenmouth[UnityEngine.Random.Range(0, m_Brokenmouth.Length)];
                        QueueBrokScript();
                    }
                }
            }
        }

        //添加脚本操作
        public void AddOprate(E_Oprate eOp, params string[] arrParas)
        {
            // Only queues the operation; nothing runs until the next Update. The parameter array
            // is stored as passed.
            COprate aOp = new COprate();
            aOp.oprate  = eOp;
            aOp.arrParas = arrParas;
            m_queue.Enqueue(aOp);
        }

        //播放一组随机队列脚本
        public void QueueBrokRunScript(COprate[] Brokenmouth)
        {
            // Sets the pool and restarts the 10 second countdown; the queue itself is untouched.
            m_Brokenmouth = Brokenmouth;
            m_fQueueBrokTime = 10;
            Update(0f);
        }

        //播放任务脚本 其他不执行
        public void TaskRunScript(COprate[] arrScript)
        {
           // Behaves exactly as RunScript.
           RunScript(arrScript);
        }
        //清空队列
        public void ClearQueue()
        {
            // Both flags stay true after this call; nothing in this class resets them.
            ClearKey = true;
            IsGodDataEnd = true;
            m_queue.Clear();
            m_aMoudlePlay.World.ClearAllSprite();
            // The running script is dropped without Exit being called. The random pool is kept, so
            // random entries can start again once the countdown ends.
            m_aCurScript = null;
            m_aCurQueueBrokScript = null;
            RENLABEX.Engine.Movie.MoviePlayerManager.Instance.Stop();
            if (m_aMoudlePlay.World != null && m_aMoudlePlay.World.MyLogicCamera != null)
            {
                m_aMoudlePlay.World.MyLogicCamera.CameraAniEnd();
                m_aMoudlePlay.World.MyLogicCamera.RestCamera();
            }
            if (CGameMaster.Instance.LogicReConnect != null)
            {
                CGameMaster.Instance.LogicReConnect.CloseGuide();
            }

            CPlayerSelfSprite player = m_aMoudlePlay.World.Self;
            if (m_aMoudlePlay.UIJoyStick.EventAddJoyEffect != null)
            {
                // Passes 0 to the joystick effect handler when one is subscribed.
                m_aMoudlePlay.UIJoyStick.EventAddJoyEffect(0);
            }
            if (player != null)
            {
                // Hands the player back to server control and turns key movement on.
                player.ControlBy = CActor.E_ControlBy.Server;
                player.WSADKey = true;
            }
            m_aMoudlePlay.UIJoyStick.ShowTheDesigner(true);
            //移除所有ui通知
            UILogicManager.Instance.ClearAllGroup();
        }

        /// <summary>
        ///播放脚本
        /// </summary>
        /// <param name="arrScript"></param>
        public void RunScript(COprate[] arrScript)
        {
            if (arrScript == null)
            {
                return;
            }         
            // Starting a scripted sequence stops random pool runs; null entries in the array are
            // skipped.
            m_Brokenmouth = null;
            for (int i = 0; i < arrScript.Length; i++)
            {
                if (arrScript[i] != null)
                {
                    AddOprate(arrScript[i].oprate, arrScript[i].arrParas);
                }
            }
            // Starts the first queued script at once instead of waiting for the next frame.
            Update(0f);
        }

    }
}
