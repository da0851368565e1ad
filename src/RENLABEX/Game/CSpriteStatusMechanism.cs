/*
 * Runs a sprite's two-level state machine: one primary state at a time, plus a set of secondary
 * flags that can be active together. ChangeState stores the new primary state, then runs the leave
 * handlers for the old state and the enter handlers for the new one, and finally plays the
 * matching animation, after a delay when one is configured. Secondary states live in a fixed array
 * indexed by enum value; each slot holds an active flag and optional activate/end callbacks.
 * Contiguous enum ranges between marker entries drive the uncontrollable check and the clearing of
 * secondary states on death. Owner must be set before state changes can play animations.
 */
using UnityEngine;
using LiteCommon;
using RENLABEX.Data;

using System.Collections.Generic;
using System;

namespace RENLABEX.Game
{
    #region 精灵状态
    /// <summary>
    ///  精灵机制-简化版
    /// 
    /// 精灵状态分为一级状态和二级状态；
    /// 一级状态是精灵的主要状态，如出生，活跃，死亡等。玩家进入一级状态时，可能会进入二级状态。
    /// 比如，玩家死亡时，玩家可能会进入死亡一级状态和被击飞的二级状态，此时精灵会伴随着死亡动作进行被击飞动作的移动。
    /// </summary>
    public class CSpriteStatusMechanism
    {

        // 精灵一级状态枚举
        public enum T_SpriteStatus
        {
            /// <summary>
            /// Values run -1 for E_None, then 0 to 4 for E_Birth through E_Dead, and then 5 to 7.
            /// Died, HP0, eSpriteStatus_Deading and SPRITE_STATUS_DEAD all equal E_Dead (4), so
            /// they are the same state, and the handler dictionaries keyed by (int)state treat them
            /// as one key.
            /// </summary>
            E_None = -1,
            E_Birth, // 出生
            E_Static,  // 长时间静置
            E_Activing, // 活跃进行中，可用于被选中目标的瞬间
            E_Active, // 已经活跃
            E_Dead, // 死亡
            E_Slumber = 5,
            E_BORN = 6,
            E_DeadEnd = 7,
            Died = E_Dead,
            HP0 = E_Dead,
            eSpriteStatus_Deading = E_Dead,
            SPRITE_STATUS_DEAD = E_Dead,


        }

        // 精灵二级状态枚举
        // 二级状态的作用是 用于保存精灵状态机是否在某一特定状态，精灵的行为根据其状态去做出相应处理；

        public enum T_SpriteSecondaryStatus
        {
            /// <summary>
            /// Values are sequential from 0, so the marker entries bound index ranges:
            /// E_CantControlStartEnum is 1, E_DeadUnRelationEnumStart is 5, E_CantControlEndEnum is
            /// 17, E_DeadUnRelationEnumEnd is 23 and E_Max is 31. Inserting or moving an entry
            /// shifts every later value and changes which states fall inside each range.
            /// </summary>
            E_None = 0,

            //========================不受控制状态的状态区====================
            E_CantControlStartEnum,  // 不受控制状态的状态起点 此构件另起一块区域，状态之间的影响和依赖等，在下面添加构建相应判断

            // 被击飞的状态
            E_FloatUp,
            // 被击飞下时的状态
            E_FloatDown,
            // 下落至起始位置过程的状态
            E_GetUp,


            //==========死亡失效状态
            E_DeadUnRelationEnumStart,


            // 小位移被击退状态 （角色被击退状态，命中目标时触发）
            E_SmallRepelled,

            // 小位移被击退状态（角色击退状态，击中目标后触发）
            E_SmallShift,

            // 僵直的状态
            E_Stiff,

            // 不可进行操作器官的状态
            E_CantControlOprateOrgan,

            E_Speel, //定身

            //=====重载后特殊状态
            E_Sling, //弹飞（升天）
            E_Jump, //跳跃


            E_EffectMove,//效果移动状态（可由其他状态切换过来，被技能影响至位置移动）

            E_FindingOrganStart,
            E_CameraAnimating,    // 播放剧情动画的状态
            E_UnionTeach,



            E_CantControlEndEnum,

            E_CameraAnimatingCanMove,       //可移动的播放剧情动画的状态
            E_OrganOprating,                //进行具体工作的状态?完全无法控制


            //===========成功接取任务开始行动状态
            E_FindingPath,
            //==========挂机打怪状态
            E_AutoFight,
            //时装形象切换
            E_ChangeAvata,


            //====================
            E_DeadUnRelationEnumEnd,


            E_TeamFollow,               //队伍跟随状态
            E_DartCarFollow,            //护送跟随状态
            E_AutoInstance,             //自动战斗状态
            E_TeamFollowLeaderAction,   //队长动作状态
            // States the code sets or checks that have no counterpart here: below E_Max, which sizes the states' array.
            Loudspeaker,
            FIREROOM,
            BIRTHCMD,
            // 最大值
            E_Max,
            /// <summary>
            /// These aliases reuse earlier values (for example SSS_AutoMove is E_AutoFight, 21), so
            /// they add no array slots and share their target's active flag and callbacks.
            /// </summary>
            SSS_AutoMove = E_AutoFight,
            AUTO_TEAMING = E_AutoInstance,
            FOLLOW_DART_CAR = E_DartCarFollow,
            FIND_PATH = E_FindingPath,
            INIT = E_None,
        };

        // 第一级状态切换事件处理
        public delegate void FirstStateEvt(T_SpriteStatus eOldState, T_SpriteStatus eCurState, params object[] param);

        // 第二级状态切换事件处理 
        public delegate void SecondaryStateEvt(T_SpriteSecondaryStatus eSecondState, params object[] param);

        /// <summary>
        /// 第一级关键状态切换事件类
        /// 这里第一级状态切换包含进入某处状态和离开某处状态
        /// </summary>
        public class EventFirstStateChange
        {
            /// <summary>
            /// 精灵第一级切换事件處理
            /// 两个参数 : 
            ///  1：旧的状态
            ///  2：新的状态
            /// </summary>
            private event FirstStateEvt evtStateChange;
            /// <summary>
            /// Adds the callback to the instance it was given and returns that same instance, so
            /// `dict[key] += cb` writes the same object back. A null left operand throws
            /// NullReferenceException, which is why the Add methods create the instance before
            /// using +=.
            /// </summary>
            public static EventFirstStateChange operator +(EventFirstStateChange _Evt, FirstStateEvt _cb)
            {
                _Evt.evtStateChange += _cb;

                return _Evt;
            }

            public static EventFirstStateChange operator -(EventFirstStateChange _Evt, FirstStateEvt _cb)
            {
                _Evt.evtStateChange -= _cb;

                return _Evt;
            }

            /// <summary>
            /// 调用 精灵第一级状态改编回调
            /// </summary>
            public void Invoke(T_SpriteStatus eOldState, T_SpriteStatus eCurState, params object[] param)
            {
                // Does nothing when no handler is subscribed, including after every handler has
                // been removed.
                if (null != evtStateChange)
                {
                    evtStateChange(eOldState, eCurState, param);
                }
            }
        }



        /// <summary>
        /// 精灵第二级状态切换
        /// </summary>
        public class EventSecondaryStateChange
        {
            /// <summary>
            /// 精灵第二级切换事件處理
            /// </summary>
            private event SecondaryStateEvt evtStateChange;
            /// <summary>
            /// Works like the primary-state operator: it changes the given instance and returns it,
            /// so a null operand throws.
            /// </summary>
            public static EventSecondaryStateChange operator +(EventSecondaryStateChange _Evt, SecondaryStateEvt _cb)
            {
                _Evt.evtStateChange += _cb;

                return _Evt;
            }

            public static EventSecondaryStateChange operator -(EventSecondaryStateChange _Evt, SecondaryStateEvt _cb)
            {
                _Evt.evtStateChange -= _cb;

                return _Evt;
            }

            /// <summary>
            /// 调用 精灵第二级状态改编回调
            /// </summary>
            public void Invoke(T_SpriteSecondaryStatus eSecondState, params object[] param)
            {
                if (null != evtStateChange)
                {
                    evtStateChange(eSecondState, param);
                }
            }
        }















        /// <summary>
        /// 进入第二精灵状态的事件，二级状态之间没有转换关系
        /// </summary>
        public SecondaryStateEvt EventWhenSecondaryStateChange;

        //因为大部分情况下，第二级状态不需要配置进入的处理逻辑， 因此合并这个事件
        /// <summary>
        /// 离开第二级状态事件， 没有配置逻辑的都走这个这个函数
        /// </summary>
        public SecondaryStateEvt EventWhenSecondaryStateLeave;




        // 以精灵一级状态为键，以一状态转换事件类为值的字典
        private MELRATRADictionary<int, EventFirstStateChange> m_dirFirstStateEnterEvt = new MELRATRADictionary<int, EventFirstStateChange>();

        // 以精灵一级状态为键，以一级状态转换事件类为值的字典
        private MELRATRADictionary<int, EventFirstStateChange> m_dirFirstStateLeaveEvt = new MELRATRADictionary<int, EventFirstStateChange>();



        // 拥有该机制的精灵
        private CSprite m_spOwner = null;

        /// <summary>
        /// 注册从其他状态进入精灵一级状态的事件
        /// </summary>
        /// <param name="eState">精灵的一级状态枚举</param>
        public void AddFirstStateEnterDelegate(T_SpriteStatus eState, FirstStateEvt cb)
        {
            // A null callback is ignored instead of being stored.
            if (null == cb)
            {
                return;
            }
          
            // The handler holder for a state is created on first registration and is never removed
            // afterwards.
            if (!m_dirFirstStateEnterEvt.ContainsKey((int)eState))
            {
                m_dirFirstStateEnterEvt.Add((int)eState, new EventFirstStateChange());
            }

            // Reads the holder, adds cb through operator +, then stores the same holder back under
            // the key.
            m_dirFirstStateEnterEvt[(int)eState] += cb;
        }

        /// <summary>
        /// 删除从其他状态进入精灵一级状态的事件
        /// </summary>
        /// <param name="eState">精灵的一级状态枚举</param>
        public void DelFirstStateEnterDelegate(T_SpriteStatus eState, FirstStateEvt cb)
        {
            if (null == cb)
            {
                return;
            }

            // When nothing was registered for the state, removal does nothing. Removing the last
            // handler leaves an empty holder, and Invoke treats that as a no-op.
            if (m_dirFirstStateEnterEvt.ContainsKey((int)eState))
            {
                m_dirFirstStateEnterEvt[(int)eState] -= cb;
            }

        }


        /// <summary>
        /// 注册从精灵一级状态离开状态的事件
        ///  例如： 从活跃状态离开时
        /// </summary>
        /// <param name="eState">精灵的一级状态枚举</param>
        public void AddFirstStateLeaveDelegate(T_SpriteStatus eState, FirstStateEvt cb)
        {
            if (null == cb)
            {
                return;
            }

            // Same lazy creation as for enter handlers, but keyed by the state being left.
            if (!m_dirFirstStateLeaveEvt.ContainsKey((int)eState))
            {
                m_dirFirstStateLeaveEvt.Add((int)eState, new EventFirstStateChange());
            }

            m_dirFirstStateLeaveEvt[(int)eState] += cb;
        }

        /// <summary>
        /// 删除从精灵一级状态离开状态的事件
        ///  例如： 从活跃状态离开时
        /// </summary>
        /// <param name="eState">精灵的一级状态枚举</param>
        public void DelFirstStateLeaveDelegate(T_SpriteStatus eState, FirstStateEvt cb)
        {
            if (null == cb)
            {
                return;
            }

            if (m_dirFirstStateLeaveEvt.ContainsKey((int)eState))
            {
                m_dirFirstStateLeaveEvt[(int)eState] -= cb;
            }

        }



        // 精灵二级动作状态变化触发响应事件
        public struct SecondaryStateEvtData
        {
            // 状态激活后响应事件函数
            public EventSecondaryStateChange OnActiveFunc;

            // 状态关闭后响应事件函数
            public EventSecondaryStateChange OnEndFunc;

            // 状态 
            public T_SpriteSecondaryStatus SecondaryState;

            // 是否激活
            public bool Activated;
        }




        // 精灵二级状态数组
        private SecondaryStateEvtData[] m_SecondaryStateEvts = new SecondaryStateEvtData[(int)T_SpriteSecondaryStatus.E_Max];


        /// <summary>
        /// Activates one secondary state. Passing E_None instead leaves every secondary state. The
        /// general change event fires in both cases, after the slot-specific callbacks.
        /// </summary>
        public void ChangeSecondaryState(T_SpriteSecondaryStatus _State, params object[] arrParam)
        {
            if (m_SecondaryStateEvts == null)
            {
                return;
            }

            // E_None acts as a clear-all: every slot is left, and then the change event still
            // fires once with E_None.
            if (_State == T_SpriteSecondaryStatus.E_None)
            {
                // Every slot is left by its index, whether or not it has registered callbacks.
                for (int nIndex = 0; nIndex < m_SecondaryStateEvts.Length; ++nIndex)
                {
                    // Runs 31 times (E_Max). EventWhenSecondaryStateLeave fires for each index,
                    // but OnEndFunc fires only for slots that were active.
                    LeaveSecondaryState((T_SpriteSecondaryStatus)nIndex);
                }
            }
            else
            {
                // Array elements of a struct type are changed in place here. Copying the slot into
                // a local variable first would lose the write. The flag is set even when no
                // callbacks are registered. Activating an already active state runs OnActiveFunc
                // again. The state value must be below E_Max, or the array access throws
                // IndexOutOfRangeException.
                m_SecondaryStateEvts[(int)_State].Activated = true;
                if (null != m_SecondaryStateEvts[(int)_State].OnActiveFunc)
                {
                    m_SecondaryStateEvts[(int)_State].OnActiveFunc.Invoke(_State, arrParam);
                }
            }



            // This fires on every call, whether or not the slot has callbacks and whether the
            // state was already active.
            if (null != EventWhenSecondaryStateChange)
            {
                EventWhenSecondaryStateChange(_State , arrParam);

            }


        }

        /// <summary>
        /// Leaving clears the flag and runs the slot's end callbacks only if the state was active.
        /// The general leave event fires every time.
        /// </summary>
        public void LeaveSecondaryState(T_SpriteSecondaryStatus _State, params object[] arrParam)
        {
            // Because of this guard, OnEndFunc runs once per activation even if the state is left
            // repeatedly.
            if (m_SecondaryStateEvts[(int)_State].Activated)
            {
                m_SecondaryStateEvts[(int)_State].Activated = false;
                if (null != m_SecondaryStateEvts[(int)_State].OnEndFunc)
                {
                    m_SecondaryStateEvts[(int)_State].OnEndFunc.Invoke(_State, arrParam);
                }
            }
          
            // This fires even for states that were never active, so subscribers can see many leave
            // calls during a clear-all.
            if (null != EventWhenSecondaryStateLeave)
            {
                EventWhenSecondaryStateLeave(_State, arrParam);
            }
        }

        /// <summary>
        /// 提供给精灵二级状态的添加功能
        /// 主要是给其他机制提供状态进入和结束的处理逻辑
        /// </summary>
        public void AddSecondaryStateCB(T_SpriteSecondaryStatus _State, SecondaryStateEvt _OnActive, SecondaryStateEvt _OnEnd = null)
        {
            // The callbacks are stored on the slot for _State, and the slot keeps both lists until
            // they are removed.
            if (m_SecondaryStateEvts == null)
            {
                return;
            }
            // Records which state this slot stands for.
            m_SecondaryStateEvts[(int)_State].SecondaryState = _State ;
            // Each callback holder is created on first use, so that operator + always has an
            // instance to work on.
            if (null != _OnActive)
            {
                if (null == m_SecondaryStateEvts[(int)_State].OnActiveFunc)
                {
                    m_SecondaryStateEvts[(int)_State].OnActiveFunc = new EventSecondaryStateChange();
                }

                // The compound assignment writes the returned holder back into the array element's
                // field in place.
                m_SecondaryStateEvts[(int)_State].OnActiveFunc += _OnActive;
            }

            if (null != _OnEnd)
            {
                if (null == m_SecondaryStateEvts[(int)_State].OnEndFunc)
                {
                    m_SecondaryStateEvts[(int)_State].OnEndFunc = new EventSecondaryStateChange();
                }

                m_SecondaryStateEvts[(int)_State].OnEndFunc += _OnEnd;
            }
        }

        /// <summary>
        /// 提供给精灵二级状态的删除功能
        /// </summary>
        public void DelSecondaryStateCB(T_SpriteSecondaryStatus _State, SecondaryStateEvt _OnActive, SecondaryStateEvt _OnEnd = null)
        {
            // Removal skips null callbacks and slots with no holder, so calling it for something
            // never registered has no effect.
            if (m_SecondaryStateEvts == null)
            {
                return;
            }

            if (null != _OnActive && null != m_SecondaryStateEvts[(int)_State].OnActiveFunc)
            {
                m_SecondaryStateEvts[(int)_State].OnActiveFunc -= _OnActive;
            }
           
            if (null != _OnEnd && null != m_SecondaryStateEvts[(int)_State].OnEndFunc)
            {
                m_SecondaryStateEvts[(int)_State].OnEndFunc -= _OnEnd;
            }
        }

        /// <summary>
        /// 拥有该机制的精灵
        /// </summary>
        public CSprite Owner
        {
            // _ProcessState reads Owner for the model component, and both first-state triggers
            // pass it to their handlers.
            get
            {
                return m_spOwner;
            }

            set
            {
                m_spOwner = value;
            }
        }

        // 当前的状态
        private T_SpriteStatus m_eStatus = T_SpriteStatus.E_None;
        /// <summary>
        /// Read-only. The primary state changes only through ChangeState.
        /// </summary>
        public T_SpriteStatus Status
        {
            get
            {
                return m_eStatus;
            }
        }

        // 检查离开一级状态的事件处理
        private void CheckTriggerFirstStateLeave(T_SpriteStatus eOld, T_SpriteStatus eNew, params object[] arrParam)
        {
            // Leave handlers are looked up by the old state. Their params array holds only Owner,
            // so the caller's arguments are not passed on to them.
            if (!m_dirFirstStateLeaveEvt.ContainsKey((int)eOld)) 
            {
                return;
            }


            m_dirFirstStateLeaveEvt[(int)eOld].Invoke(eOld, eNew, Owner);
        }


        // 检查进入一级状态的事件处理
        private void CheckTriggerFirstStateEnter(T_SpriteStatus eOld, T_SpriteStatus eNew, params object[] arrParam)
        {
            if (!m_dirFirstStateEnterEvt.ContainsKey((int)eNew))
            {
                return;
            }

            // Enter handlers are looked up by the new state. Their params array has two elements:
            // Owner, then the caller's whole arrParam array as a single object.
            m_dirFirstStateEnterEvt[(int)eNew].Invoke(eOld, eNew, Owner, arrParam);
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        /// <param name="eState">处理状态</param>
        /// <param name="arrParam">参数</param>
        public void ChangeState(T_SpriteStatus eState, params object[] arrParam)
        {
            // Asking for the current state is ignored completely: no handlers run and the
            // animation is not replayed.
            if (Status == eState)
            {
                return;
            }
            // The new state is stored before any handler runs, so leave handlers that read Status
            // already see the new state.
            T_SpriteStatus eOld = m_eStatus;
            m_eStatus = eState;

            // 离开前处理逻离开状态的事件处理
            CheckTriggerFirstStateLeave(eOld, eState, arrParam);
            // 进入后处理逻离开状态的事件处理
            CheckTriggerFirstStateEnter(eOld, eState, arrParam);
            // The animation and death cleanup run only after all leave and enter handlers have
            // finished.
            ProcessState(arrParam);
        }


        #region 状态进入处理
        //下标和状态匹配处理
        private Dictionary<T_SpriteStatus, RENLABEX.Data.StateEnterData> m_dicStateEnter;

        /// <summary>
        /// 设置状态进入播放特定动画及特定脚本的数据
        /// </summary>
        public void SetStateEnterConfig(RENLABEX.Data.StateEnterData[] arrEnter) 
        {
            // A null array keeps the previous configuration.
            if(null == arrEnter) return;

            // Each call replaces the whole map. States not listed in the new array lose their
            // earlier entry.
            m_dicStateEnter = new Dictionary<T_SpriteStatus, StateEnterData>();
            for (int i = 0; i < arrEnter.Length; ++i)
            {
                // Config names are mapped to states. Unknown names are skipped. Two entries that
                // map to the same state make Dictionary.Add throw ArgumentException.
                switch (arrEnter[i].strState)
                {
                    case "born":
                        m_dicStateEnter.Add(T_SpriteStatus.E_Birth, arrEnter[i]);
                        break;
                    case "unawake":
                        m_dicStateEnter.Add(T_SpriteStatus.E_Static, arrEnter[i]);
                        break;
                    case "stand":
                        m_dicStateEnter.Add(T_SpriteStatus.E_Active, arrEnter[i]);
                        break;
                    case "awake":
                        m_dicStateEnter.Add(T_SpriteStatus.E_Activing, arrEnter[i]);
                        break;
                    case "death":
                        m_dicStateEnter.Add(T_SpriteStatus.E_Dead, arrEnter[i]);
                        break;
                    default:
                        break;
                }
            }
        }

        //可配置数据状态匹配
        private RENLABEX.Data.StateEnterData CheckEnter(T_SpriteStatus eStatus) 
        {
            // Returns null until SetStateEnterConfig has been given a non-null array.
            if (null == m_dicStateEnter) return null;
            if (m_dicStateEnter.ContainsKey(eStatus))
            {
                return m_dicStateEnter[eStatus];
            }

            return null;
        }
        #endregion

        private void _ProcessState(params object[] arrParam) 
        {
            // Without an owner and its model component, no animation can be played, so the method
            // logs and returns.
            if (null == Owner || null == Owner.ModelComponent)
            {
                BLog.E("ModelComponent is null");
                return;
            }

            // Reads m_eStatus at the moment it runs. For a delayed entry, that is the state at the
            // time the timer fires, not the state that scheduled it.
            switch (m_eStatus)
            {
                case T_SpriteStatus.E_Birth:
                    Owner.ModelComponent.AnimatorPlay("born",true);
                    break;
                case T_SpriteStatus.E_Static:
                    Owner.ModelComponent.AnimatorPlay("unawake",true);
                    break;
                case T_SpriteStatus.E_Activing:
                    Owner.ModelComponent.AnimatorPlay("awake",true);
                    break;
                case T_SpriteStatus.E_Active:
                    Owner.ModelComponent.AnimatorPlay("stand",true);
                    break;
                case T_SpriteStatus.E_Dead:
                    // The death animation is skipped entirely while FloatUp or FloatDown is
                    // active. Death does not clear those flags, so they are still set when this
                    // check runs.
                    if (!CheckSecondaryStateActivated(T_SpriteSecondaryStatus.E_FloatUp, T_SpriteSecondaryStatus.E_FloatDown))
                    {
                        if (CheckSecondaryStateActivated(T_SpriteSecondaryStatus.E_GetUp))
                        {
                            // `this` is the same target that ProcessState passes when it schedules
                            // delayed state entry.
                            TimeCallBack.StopAllSelf(this);
                        }
                        // ChangeState(E_Dead) passes an empty params array and plays the full
                        // death clip. ChangeState(E_Dead, true), or any other argument, jumps to
                        // the clip's last frame instead.
                        if(arrParam != null && arrParam.Length > 0)
                            Owner.ModelComponent.AnimatorPlayLastFrame("death" , true);
                        else
                            Owner.ModelComponent.AnimatorPlay("death", true);
                    }

                    break;
                // E_None, E_Slumber, E_BORN and E_DeadEnd have no animation here.
                default:
                    break;
            }
        }

        private void ProcessState(params object[] arrParam) 
        {
            T_SpriteStatus eState = m_eStatus;
            // Dead-unrelated secondary states are cleared at once, before any configured delay, so
            // they are gone even while the death animation is still waiting.
            if (eState == T_SpriteStatus.E_Dead)
            {
                ClearAllDeadUnrelatedSecondaryState();
            }

            // If no entry is configured for this state, or the entry's time is not positive, the
            // animation plays at once and no script runs.
            RENLABEX.Data.StateEnterData aEnter = CheckEnter(m_eStatus);
            if (null == aEnter)
            {
                _ProcessState(arrParam);
                return;
            }

            if (aEnter.fEnterTime <= 0)
            {
                _ProcessState(arrParam);
            }
            else
            {
                
                // fEnterTime is in milliseconds: 500 becomes a 0.5-second one-shot timer. The
                // closure captures aEnter and arrParam. Another ChangeState before the timer fires
                // does not cancel it.
                TimeCallBack.BeginForNormalCallBack(this, aEnter.fEnterTime/1000f, delegate(System.Object objTarget)
                {
                    // The script runs first, then the animation for whatever the state is at that
                    // moment.
                    PlayBulletTime(aEnter);
                    _ProcessState(arrParam);
                }, TimeCallBack.E_Style.E_Style_Once);
            }

        }


        private void PlayBulletTime(RENLABEX.Data.StateEnterData aEnter) 
        {
            // An entry with no script gives a delayed animation only.
            if (string.IsNullOrEmpty(aEnter.strScript))
            {
                return;
            }

            CGameMaster.Instance.PlayBullet(aEnter.strScript);
        }


        // 检查状态是否是明确的二级状态
        public bool CheckSecondaryStateActivated(T_SpriteSecondaryStatus _Param)
        {
            if (m_SecondaryStateEvts == null)
            {
                return false;
            }
            // The state is used directly as an array index, so it must be below E_Max (31).
            if (m_SecondaryStateEvts[(int)_Param].Activated)
            {
                return true;
            }
            return false;
        }

        public bool CheckSecondaryStateActivated(T_SpriteSecondaryStatus _Param,
                                                    T_SpriteSecondaryStatus _Param2)
        {
            // Returns true if any one of the listed states is active. Evaluation stops at the
            // first active one. The longer overloads below extend this to up to five states.
            return CheckSecondaryStateActivated(_Param) || CheckSecondaryStateActivated(_Param2);
        }
        public bool CheckSecondaryStateActivated(T_SpriteSecondaryStatus _Param,
                                                    T_SpriteSecondaryStatus _Param2,
                                                    T_SpriteSecondaryStatus _Para3)
        {
            return CheckSecondaryStateActivated(_Param) || CheckSecondaryStateActivated(_Param2) || CheckSecondaryStateActivated(_Para3);
        }

        public bool CheckSecondaryStateActivated(T_SpriteSecondaryStatus _Param,
                                                    T_SpriteSecondaryStatus _Param2,
                                                    T_SpriteSecondaryStatus _Para3,
                                                    T_SpriteSecondaryStatus _Para4)
        {
            return CheckSecondaryStateActivated(_Param) || CheckSecondaryStateActivated(_Param2) || CheckSecondaryStateActivated(_Para3) || CheckSecondaryStateActivated(_Para4);
        }
        public bool CheckSecondaryStateActivated(T_SpriteSecondaryStatus _Param,
                                                    T_SpriteSecondaryStatus _Param2,
                                                    T_SpriteSecondaryStatus _Para3,
                                                    T_SpriteSecondaryStatus _Para4,
                                                    T_SpriteSecondaryStatus _Para5
                                                    )
        {
            return CheckSecondaryStateActivated(_Param) || CheckSecondaryStateActivated(_Param2) || CheckSecondaryStateActivated(_Para3) || CheckSecondaryStateActivated(_Para4) || CheckSecondaryStateActivated(_Para5);
        }

        // 检查精灵是否是无法控制状态
        public bool IsInUnControllableState()
        {
            // 是否处于 死亡状态
            if (T_SpriteStatus.E_Dead == Status)
            {
                // Dead, Birth and Activing always count as uncontrollable. Other primary states
                // fall through to the secondary-state check.
                return true;
            }

            // 是否处于 出生状态
            if (T_SpriteStatus.E_Birth == Status)
            {
                return true;
            }
            // 是否处于 激活状态
            if (T_SpriteStatus.E_Activing == Status)
            {
                return true;
            }
            // Checks indices 1 to 16. This includes the start marker's own slot, but not
            // E_CameraAnimatingCanMove (18) or E_OrganOprating (19), which come after the end
            // marker.
            for (T_SpriteSecondaryStatus nIndex = T_SpriteSecondaryStatus.E_CantControlStartEnum;
                nIndex < T_SpriteSecondaryStatus.E_CantControlEndEnum; ++ nIndex)
            {
                if (CheckSecondaryStateActivated(nIndex))
                {
                    return true;
                }
            }

            return false;
        }


        //死亡过程中去除不相关状态
        public void ClearAllDeadUnrelatedSecondaryState() 
        {
            // Leaves indices 5 to 22. FloatUp, FloatDown and GetUp (2 to 4) are deliberately
            // outside this range, so the death handling in _ProcessState can still see them.
            for (T_SpriteSecondaryStatus nIndex = T_SpriteSecondaryStatus.E_DeadUnRelationEnumStart;
                nIndex < T_SpriteSecondaryStatus.E_DeadUnRelationEnumEnd; ++nIndex)
            {
                LeaveSecondaryState(nIndex);
            }
        }

        // 清除所有二级状态
        public void ClearAllSecondaryState()
        {
            // Leaves all 31 slots, including E_None's slot 0. The general leave event fires for
            // each one.
            for (T_SpriteSecondaryStatus nIndex = T_SpriteSecondaryStatus.E_None;
                (int)nIndex < (int)T_SpriteSecondaryStatus.E_Max; ++nIndex)
            {
                LeaveSecondaryState(nIndex);
            }
        }
    }


    #endregion
}
