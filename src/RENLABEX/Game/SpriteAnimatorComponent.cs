/*
 * Buffers animator work for one sprite model and sends it to that model in later frames. Parameter
 * values are kept per function type and name, each with a dirty flag. Play commands overwrite a
 * single pending slot, and a copy can be stored for replay. The animator speed is chosen from a
 * priority list of AnimationSpeedHelper handles, and each handle calls back to re-choose when its
 * speed changes. ResetAnimator resends the full buffered state at once, while Update sends only
 * what is dirty, in a fixed order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENLABEX.Engine;

namespace RENLABEX.Game
{
    /// <summary>
    /// Queues animator commands and sends them in Update once the body exists and is not loading,
    /// so calls made before loading are kept.
    /// </summary>
    public class SpriteAnimatorComponent : ComponentBase
    {
        /// <summary>
        /// Read once in the constructor; when it stays null, the setters still record values, but
        /// Update and ResetAnimator return without sending anything.
        /// </summary>
        private CSpriteModel m_aSpriteModel = null;
        public SpriteAnimatorComponent(CActor aActor, SpriteModelComponent aModelComp) :
            base(aActor)
        {
            if (aModelComp != null)
            {
                m_aSpriteModel = aModelComp.Model;
            }
        }

        public override int GetLevel()
        {
            // Level -1; the meaning of the level ordering is defined by ComponentBase.
            return -1;
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.SpriteAnimator;
        }

        /// <summary>
        /// param2array is the argument array handed to AnimatorFunction: [0] name, [1] boxed value
        /// holder.
        /// </summary>
        class AnimatorSetterHelper
        {
            public E_AnimatorFunctionType eType;
            public string strName;

            /// <summary>
            /// Each helper carries all three holders but uses only the one that matches its
            /// function type; param2array[1] is pointed at that holder object itself.
            /// </summary>
            public RefValueType<float> refFloatValue = new RefValueType<float>();
            public RefValueType<int> refIntValue = new RefValueType<int>();
            public RefValueType<bool> refBoolValue = new RefValueType<bool>();

            public object[] param2array = new object[2];
            /// <summary>
            /// Starts true, so a helper that has only been looked up, with no value given, is never
            /// sent by Update; the setters flip it to false.
            /// </summary>
            public bool bSetted = true;
        }
        /// <summary>
        /// Shared out target for every GetParamaterSetter call, so it only holds the result of the
        /// most recent lookup.
        /// </summary>
        bool m_bNewPara = false;
        /// <summary>
        /// Finds or creates the setter for this type and name; bNew reports creation so the first
        /// value is always sent, even when it equals the default.
        /// </summary>
        private AnimatorSetterHelper GetParamaterSetter(E_AnimatorFunctionType eType, string strName, out bool bNew)
        {
            bNew = true;
            List<AnimatorSetterHelper> ltHelpers = null;
            // Keyed by the int value of the function type; within a type the helpers are matched
            // by name with a linear search.
            if (m_dictParas.ContainsKey((int)eType))
            {
                ltHelpers = m_dictParas[(int)eType];
            }
            if (ltHelpers == null)
            {
                ltHelpers = new List<AnimatorSetterHelper>();
                m_dictParas[(int)eType] = ltHelpers;
            }
            AnimatorSetterHelper aResultHelper = null;
            for (int i = 0; i < ltHelpers.Count; ++i)
            {
                if (ltHelpers[i].strName == strName)
                {
                    ltHelpers[i].param2array[0] = ltHelpers[i].strName;// 更新参数
                    bNew = false;
                    return ltHelpers[i];
                }
            }
            aResultHelper = new AnimatorSetterHelper();
            aResultHelper.strName = strName;
            aResultHelper.param2array[0] = aResultHelper.strName; 
            ltHelpers.Add(aResultHelper);
            return aResultHelper;
        }



        /// <summary>
        /// The speed last chosen from the stack; it starts at 1, the same as the empty-stack
        /// result, and m_bSpeedSetted starts true, so nothing is sent until the choice changes.
        /// </summary>
        float m_fSpeed = 1.0f;
        private bool m_bSpeedSetted = true;

        /// <summary>
        /// Pending play command that Update sends; AnimatorPlay and the other play methods
        /// overwrite it.
        /// </summary>
        AnimatorSetterHelper m_aPlayerSetter = new AnimatorSetterHelper();
        /// <summary>
        /// Stored copy of a play command, replayed by ResetAnimator; it is filled only when a play
        /// method is called with bStore set.
        /// </summary>
        AnimatorSetterHelper m_aPlayerSetterCur = new AnimatorSetterHelper();
        /// <summary>
        /// Starts true, so no play command is sent until one of the play methods runs.
        /// </summary>
        private bool m_bPlaySetted = true;


        Dictionary<int,List<AnimatorSetterHelper>> m_dictParas = new Dictionary<int,List<AnimatorSetterHelper>>();
        private bool m_bParasSetted = true;

        public void AnimatorSetFloat(string strKey, float fValue)
        {
            // Example: setting "Speed" to 4 twice creates the helper and marks it dirty on the
            // first call, and the second call finds the same value and changes nothing.
            AnimatorSetterHelper aResult = GetParamaterSetter(E_AnimatorFunctionType.E_AnimatorSetFloat, strKey, out m_bNewPara);
            if (aResult != null)
            {
                // Unchanged values are skipped so the animator receives only differences.
                if (m_bNewPara || aResult.refFloatValue.ToValue() != fValue)
                {
                    aResult.bSetted = false;
                    aResult.refFloatValue.Assign(fValue);
                    aResult.param2array[1] = aResult.refFloatValue;
                    m_bParasSetted = false;
                }
            }
        }
        public void AnimatorSetInt(string strKey, int nValue)
        {
            AnimatorSetterHelper aResult = GetParamaterSetter(E_AnimatorFunctionType.E_AnimatorSetInt, strKey, out m_bNewPara);
            if (aResult != null)
            {
                if (m_bNewPara || aResult.refIntValue.ToValue() != nValue)
                {
                    aResult.bSetted = false;
                    aResult.refIntValue.Assign(nValue);
                    aResult.param2array[1] = aResult.refIntValue;
                    m_bParasSetted = false;
                }
            }
        }

        /// <summary>
        /// Always marked dirty; a trigger carries no value to compare.
        /// </summary>
        public void AnimatorSetTrigger(string strKey)// 设置Trigger会重置为false
        {
            // The parameter set is marked dirty before the lookup; slot [1] of a trigger helper is
            // never assigned here.
            m_bParasSetted = false;
            AnimatorSetterHelper aResult = GetParamaterSetter(E_AnimatorFunctionType.E_AnimatorSetTrigger, strKey, out m_bNewPara);
            if (aResult != null)
            {
                aResult.bSetted = false;
            }
        }

        public void AnimatorResetTrigger(string strKey)
        {
            // Goes to the model at once, not through the queue.
            if (m_aSpriteModel != null)
            {
                // Skips the queue, so it reaches the model even while the body is missing or clips
                // are loading.
                m_aSpriteModel.AnimatorResetTrigger(strKey);
            }
        }

        public void AnimatorSetBool(string strKey, bool bValue)
        {
            AnimatorSetterHelper aResult = GetParamaterSetter(E_AnimatorFunctionType.E_AnimatorSetBool, strKey, out m_bNewPara);
            if (aResult != null)
            {
                if (m_bNewPara || aResult.refBoolValue.ToValue() != bValue)
                {
                    aResult.bSetted = false;
                    aResult.refBoolValue.Assign(bValue);
                    aResult.param2array[1] = aResult.refBoolValue;
                    m_bParasSetted = false;
                }
            }
        }


        /// <summary>
        /// Entries are added by AnimatorSpeed and removed by index in RemoveAnimatorSpeed; callers
        /// must keep the returned handle in order to remove it.
        /// </summary>
        private List<AnimationSpeedHelper> m_ltSpeedStack = new List<AnimationSpeedHelper>();
        /// <summary>
        /// The highest priority wins, and on a tie the earliest entry wins because the comparison
        /// is strict. With an empty stack the speed is 1.
        /// </summary>
        public void ChooseAnimatorSpeedAndModify()
        {
            // Example: entries (priority 1, speed 1.5), (priority 1, speed 2) and (priority 3,
            // speed 0.5) give 0.5; without the third entry they give 1.5.
            int nMaxP = int.MinValue;
            int nIndex = -1;
            for (int i = 0; i < m_ltSpeedStack.Count; ++i)
            {
                if (m_ltSpeedStack[i].Priority > nMaxP)
                {
                    nMaxP = m_ltSpeedStack[i].Priority;
                    nIndex = i;
                }
            }
            float fSpeed = 1.0f;
            if (nIndex > -1)
            {
                fSpeed = m_ltSpeedStack[nIndex].Speed;
            }
            // Only marks the speed dirty; the value reaches the model in the next Update that gets
            // past the body and loading checks.
            if (m_fSpeed != fSpeed)
            {
                m_fSpeed = fSpeed;
                m_bSpeedSetted = false;
            }
        }
        /// <summary>
        /// Never reset or reused, so removing one helper does not change the index of any other.
        /// </summary>
        int m_nSpeedStackIndex = 0;
        public AnimationSpeedHelper AnimatorSpeed(float fSpeed, int nPriority)
        {
            // Indices start at 1 and increase per component, so Index identifies a helper for
            // removal.
            AnimationSpeedHelper aResult = new AnimationSpeedHelper(this, ++m_nSpeedStackIndex, nPriority, fSpeed);
            m_ltSpeedStack.Add(aResult);
            ChooseAnimatorSpeedAndModify();
            return aResult;
        }

        /// <summary>
        /// An index that is not in the list removes nothing, and the re-choice that follows leaves
        /// the speed unchanged.
        /// </summary>
        public void RemoveAnimatorSpeed(int nIndex)
        {
            for (int i = 0; i < m_ltSpeedStack.Count; ++i)
            {
                if (m_ltSpeedStack[i].Index == nIndex)
                {
                    m_ltSpeedStack.RemoveAt(i);
                    break;
                }
            }
            ChooseAnimatorSpeedAndModify();
        }

        /// <summary>
        /// Shared argument array for the speed call; only slot [0] is filled here.
        /// </summary>
        object[] param3array = new object[3];
        RefValueType<float> refFloat1Value = new RefValueType<float>();
        RefValueType<float> refFloat2Value = new RefValueType<float>();
        RefValueType<int> refIntValue = new RefValueType<int>();
        RefValueType<bool> refBoolValue = new RefValueType<bool>();

        #region play
        /// <summary>
        /// Selects which value holder StoreAnimatorPlay copies into the stored command.
        /// </summary>
        enum STORY_TYPE
        {
            STORY_TYPE_NONE,
            STORY_TYPE_INT,
            STORY_TYPE_FLOAT,
            STORY_TYPE_BOOL,
        }
        /// <summary>
        /// The saved command is replayed by ResetAnimator. With STORY_TYPE_NONE only the type and
        /// name are copied, and slot [1] keeps whatever it held before.
        /// </summary>
        void StoreAnimatorPlay(STORY_TYPE type)
        {
            // Values are copied into the stored command's own holders, so later play calls that
            // change m_aPlayerSetter leave the stored copy as it was.
            m_aPlayerSetterCur.eType = m_aPlayerSetter.eType;
            m_aPlayerSetterCur.strName = m_aPlayerSetter.strName;
            m_aPlayerSetterCur.param2array[0] = m_aPlayerSetter.strName;
            if (type == STORY_TYPE.STORY_TYPE_BOOL)
            {
                m_aPlayerSetterCur.refBoolValue.Assign(m_aPlayerSetter.refBoolValue.ToValue());
                m_aPlayerSetterCur.param2array[1] = m_aPlayerSetterCur.refBoolValue;
                return;
            }
            else if (type == STORY_TYPE.STORY_TYPE_INT)
            {
                m_aPlayerSetterCur.refIntValue.Assign(m_aPlayerSetter.refIntValue.ToValue());
                m_aPlayerSetterCur.param2array[1] = m_aPlayerSetterCur.refIntValue;
                return;
            }
            else if (type == STORY_TYPE.STORY_TYPE_FLOAT)
            {
                m_aPlayerSetterCur.refFloatValue.Assign(m_aPlayerSetter.refFloatValue.ToValue());
                m_aPlayerSetterCur.param2array[1] = m_aPlayerSetterCur.refFloatValue;
                return;
            }
        }
        /// <summary>
        /// Only the latest play command per frame is sent; earlier ones are overwritten.
        /// </summary>
        public void AnimatorPlay(string strName, bool bStore)
        {
            // Only type and name are set; slot [1] keeps whatever an earlier play command put
            // there, such as the fade holder from AnimatorCrossFade.
            m_aPlayerSetter.eType = E_AnimatorFunctionType.E_AnimatorPlay;
            m_aPlayerSetter.strName = strName;
            m_aPlayerSetter.param2array[0] = strName;
            m_bPlaySetted = false;
            // The OnPlayHud message goes out at once, not through the queue, and only when the
            // model's root object exists; DontRequireReceiver keeps it from failing when nothing
            // listens.
            if (m_aSpriteModel != null && m_aSpriteModel.ObjRoot != null)
	        {
                m_aSpriteModel.SendMessageToBodyctrl("OnPlayHud",strName,SendMessageOptions.DontRequireReceiver);
	        }
            if (bStore)
            {
                StoreAnimatorPlay(STORY_TYPE.STORY_TYPE_NONE);
            }
        }

        public void AnimatorPlayLastFrame(string strName, bool bStore)
        {
            m_aPlayerSetter.eType = E_AnimatorFunctionType.E_AnimatorPlayLastFrame;
            m_aPlayerSetter.strName = strName;
            m_aPlayerSetter.param2array[0] = strName;
            m_bPlaySetted = false;
            if (bStore)
            {
                StoreAnimatorPlay(STORY_TYPE.STORY_TYPE_NONE);
            }
        }
        /// <summary>
        /// Has no bStore option, so ResetAnimator keeps replaying whatever play command was stored
        /// last.
        /// </summary>
        public void AnimatorPlaySomeFrameForTimePoint(string strName, float fTimePoint)
        {
            // 选择动作的某一帧进行播放
            m_aPlayerSetter.eType = E_AnimatorFunctionType.E_AnimatorPlaySomeFrameForTimePoint;
            m_aPlayerSetter.strName = strName;
            m_aPlayerSetter.refFloatValue.Assign(fTimePoint);
            m_aPlayerSetter.param2array[0] = m_aPlayerSetter.strName;
            m_aPlayerSetter.param2array[1] = m_aPlayerSetter.refFloatValue;
            m_bPlaySetted = false;
        }
        /// <summary>
        /// Like AnimatorPlaySomeFrameForTimePoint, this is never stored; slot [1] carries the fade
        /// value.
        /// </summary>
        public void AnimatorCrossFade(string strName, float fFade)
        {
            // 混合播放动作，有一定过度
            m_aPlayerSetter.eType = E_AnimatorFunctionType.E_AnimatorCrossFade;
            m_aPlayerSetter.strName = strName;
            m_aPlayerSetter.param2array[0] = m_aPlayerSetter.strName;
            m_aPlayerSetter.refFloatValue.Assign(fFade);
            m_aPlayerSetter.param2array[1] = m_aPlayerSetter.refFloatValue;
            m_bPlaySetted = false;
        }
        #endregion

        /// <summary>
        /// Resends speed, the stored play command and every parameter, whether or not it changed.
        /// </summary>
        public void ResetAnimator()// 设置相关内容，作为反射后的复原
        {
            if (m_aSpriteModel == null)
                return;
            // set speed
            refFloat1Value.Assign(m_fSpeed);
            // Sent unconditionally, not gated by m_bSpeedSetted.
            param3array[0] = refFloat1Value;
            m_aSpriteModel.AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSpeed, param3array);
           
            m_bSpeedSetted = true;
            // play
            if (m_aPlayerSetterCur.param2array.Length != 0 && (string)m_aPlayerSetterCur.param2array[0] == "death")
            {
                // A stored "death" command is restored at its last frame instead of being replayed
                // from the start.
                m_aSpriteModel.AnimatorPlayLastFrame((string)m_aPlayerSetterCur.param2array[0]);
            }
            else
            {
                m_aSpriteModel.AnimatorFunction(m_aPlayerSetterCur.eType, m_aPlayerSetterCur.param2array);
            }
            m_bPlaySetted = true;
            // set paras
            var it = m_dictParas.GetEnumerator();
            while (it.MoveNext())
            {
                List<AnimatorSetterHelper> ltHelpers = it.Current.Value;
                for (int i = 0; i < ltHelpers.Count; ++i)
                {
                    // Every helper is sent, clean or dirty, triggers included, in dictionary
                    // enumeration order.
                    m_aSpriteModel.AnimatorFunction((E_AnimatorFunctionType)it.Current.Key,  ltHelpers[i].param2array);
                    ltHelpers[i].bSetted = true;
                }
            }
            m_bParasSetted = true;
        }
#region Update

        public override void Update(float t)
        {
            base.Update(t);
            if (m_aSpriteModel == null)
                return;

            // Returning here leaves every dirty flag set, so the whole backlog goes out on the
            // first frame the body is present.
            if (!m_aSpriteModel.HaveBody)
                return;

            // Stops while the mount clips load; dirty flags stay set, so the queued work runs
            // later.
            if (m_aSpriteModel.IsLoadingMountAniClip)// 加载到关键步骤的时候停下来
                return;

            // Order is speed, then parameters, then play, so the state being played sees the
            // current values.
            if (!m_bSpeedSetted)
            {
                refFloat1Value.Assign(m_fSpeed);
                param3array[0] = refFloat1Value;
                m_aSpriteModel.AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSpeed, param3array);
                m_bSpeedSetted = true;
            }

            if (!m_bParasSetted)
            {
                // 强制设置动画的SetFloat为Speed参数
                //参数设置到原有的状态流程中，能够触发状态跳转
                AnimatorSetterHelper aAnimatorSpeedHelper = GetParamaterSetter(E_AnimatorFunctionType.E_AnimatorSetFloat, "Speed", out m_bNewPara);
                // "Speed" is sent ahead of the other parameters; if no helper exists yet, the
                // lookup creates a clean one, which is not sent because bSetted starts true.
                if (aAnimatorSpeedHelper != null && aAnimatorSpeedHelper.bSetted == false)
                {
                    m_aSpriteModel.AnimatorFunction(E_AnimatorFunctionType.E_AnimatorSetFloat, aAnimatorSpeedHelper.param2array); 
                    aAnimatorSpeedHelper.bSetted = true;
                }
                var it = m_dictParas.GetEnumerator();
                while (it.MoveNext())
                {
                    List<AnimatorSetterHelper> ltHelpers = it.Current.Value;
                    for (int i = 0; i < ltHelpers.Count; ++i)
                    {
                        // A "Speed" helper sent just above is now clean, so this loop does not
                        // send it a second time.
                        if (!ltHelpers[i].bSetted)
                        {
                            m_aSpriteModel.AnimatorFunction((E_AnimatorFunctionType)it.Current.Key, ltHelpers[i].param2array);
                            ltHelpers[i].bSetted = true;
                        }
                    }
                }
                m_bParasSetted = true;
            }

            if (!m_bPlaySetted)
            {
                // Sent after the parameters and only once; any play calls made since the last
                // flush collapse into this single command.
                m_aSpriteModel.AnimatorFunction(m_aPlayerSetter.eType, m_aPlayerSetter.param2array);
                m_bPlaySetted = true;
            }
        }
#endregion
    }

    public class AnimationSpeedHelper
    {
        /// <summary>
        /// Back reference used by the Speed setter; when it is null, changing the speed does not
        /// trigger a re-choice.
        /// </summary>
        private SpriteAnimatorComponent m_aAnimator = null;
        private int m_nIndex;
        private int m_nPriority;
        private float m_fSpeed;
        public AnimationSpeedHelper(SpriteAnimatorComponent aComp, int nIndex, int nPriority,float fSpeed)
        {
            m_aAnimator = aComp;
            m_nIndex = nIndex;
            m_nPriority = nPriority;
            m_fSpeed = fSpeed;
        }
        /// <summary>
        /// Assigned by AnimatorSpeed and matched by RemoveAnimatorSpeed.
        /// </summary>
        public int Index { get { return m_nIndex; } }
        public float Speed 
        { 
            get { return m_fSpeed; } 
            // Re-chooses the animator speed only when the value really changes.
            set { bool bEquals = m_fSpeed == value;m_fSpeed = value; if (!bEquals && m_aAnimator != null){ m_aAnimator.ChooseAnimatorSpeedAndModify();}} 
        }
        /// <summary>
        /// Fixed at construction; changing it means removing this helper and adding a new one.
        /// </summary>
        public int Priority { get { return m_nPriority; } }
    }
    
}
