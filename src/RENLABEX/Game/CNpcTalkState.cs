/*
 * This state runs an NPC's talk. On Enter it plays one entry from the template ActionList, picked
 * at random or, when ActionQueue is set, taken in order. Each entry shows a chat bubble, voice
 * effect and animation, and schedules OnActionFinish after play_time milliseconds. OnActionFinish
 * plays the next queued entry or returns to the cached "control" state. While the player is within
 * action_distance, Update turns the model toward them; once they leave, it turns back to the
 * facing saved on Enter and returns to "control". Exit stores the next allowed talk time and
 * resets everything through ClearState.
 */
using RENLABEX.Data;
using UnityEngine;
using LiteExtra;


namespace RENLABEX.Game
{
    /// <summary>
    /// CNpcTalkState
    /// </summary>
    //Npc对话执行
    public class CNpcTalkState : StateBase
    {
        private CNpcSprite _sprite;
        /// <summary>
        /// When true the ActionList plays in order; when false a single random entry plays.
        /// </summary>
        private bool _queue;
        private NpcActionData _action;
        private int[] _actionList;

        private float _actionTriggerDistance;
        /// <summary>
        /// This is the next ActionList position for in-order play; ClearState resets it to 0.
        /// </summary>
        private int _index;

        /// <summary>
        /// This is the controller rotation captured on Enter, which the turn-back aims for.
        /// </summary>
        private Quaternion _backQuat;

        /// <summary>
        /// The value 0 means a turn toward the player must start, 1 means turning, and 2 means
        /// tracking the player every frame.
        /// </summary>
        private int LerpKey = 0;
        private Quaternion m_QuaternionStart;
        private Quaternion m_QuaternionEnd;
        private float m_TimeStart;
        private float m_TimeEnd;
 

        //进入对话时间，但只有时间到可以执行
        //当离开时间就计算时长
        public override void Enter(params object[] pars)
        {
            base.Enter(pars);
            _sprite = CNpcStateTools.GetSpriteByMech(Mech);
            _backQuat = _sprite.Controller.TransRotation;
            m_QuaternionEnd = _backQuat;

            NpcData data = _sprite.TemplateData;
            _queue = data.ActionQueue;
            _actionList = data.ActionList;
            _actionTriggerDistance = data.action_distance;

            if (!_queue)
            {
                // CNpcControlState only enters this state with a non-empty ActionList, and
                // Next(len) gives an index from 0 to len - 1.
                int len = _actionList.Length;
                System.Random rd = new System.Random();
                int index = rd.Next(len);

                PlayOne(_actionList[index]);
            }
            else
            {
                PlayOneBySeq();
            }
        }

        private void PlayOne(int index)
        {
            // The list holds NpcActionData ids. An id not in the dictionary leaves _action null
            // and schedules no OnActionFinish.
            if(AData<NpcActionData>.Dict.TryGetValue(index, out _action))
            {
                if (_action != null)
                {
                    CGameMaster.Instance.MoudlePlay.AddChatBubble(_sprite.SpriteId, _action.text);
                    _sprite.ModelComponent.AddArtEffect(_action.voice);
                    _sprite.ModelComponent.AnimatorPlay(_action.action);
                    // make callback for end action
                    TimeCallBack.BeginForNormalCallBack(
                        this,
                        _action.play_time / 1000f,
                        OnActionFinish,
                        TimeCallBack.E_Style.E_Style_Once);
                }
            }
        }

        private void PlayOneBySeq()
        {
            // The current entry plays before the index advances. With 3 entries, Enter plays 0 and
            // _index becomes 1, the finishes play 1 and 2, and then 3 >= 3 returns to control.
            PlayOne(_actionList[_index]);

            ++_index;
        }

        /// <summary>
        /// ClearState
        /// </summary>
        public void ClearState()
        {
            // Cancelling pending callbacks stops an OnActionFinish from firing after the state has
            // been left.
            TimeCallBack.StopAllSelf(this);

            if(_sprite != null)
            {
                if (_sprite.ModelComponent != null)
                {
                    _sprite.ModelComponent.AnimatorPlay("stand");
                    if(_action != null)
                    {
                        _sprite.ModelComponent.DelArtEffect(_action.voice);
                    }
                }

                // The controller rotation is restored here only when there is no trigger range;
                // with a range, Update turns the model back instead.
                if (_actionTriggerDistance == 0)
                {
                    _sprite.Controller.TransRotation = _backQuat;
                }
            }

            _index = 0;
            LerpKey = 0;
            m_TimeStart = 0;
            m_TimeEnd = 0;
            _sprite = null;
            _actionList = null;
            _action = null;
        }

        private void ChangeToControl()
        {
            // set next state
            if (Mech != null)
            {
                CNpcControlState aNextSprite = Mech.GetStateCached("control") as CNpcControlState;
                if (aNextSprite != null)
                {
                    Mech.ChangeState(aNextSprite, Region.Id);
                }
            }
        }

        private void OnActionFinish(object iTarget)
        {
            if ( !_queue || _index >= _actionList.Length)
            {
                ChangeToControl();
                return;
            }

            PlayOneBySeq();
        }

        /// <summary>
        /// Exit
        /// </summary>
        public override void Exit()
        {
            // This must run before ClearState, which nulls _sprite. The next allowed talk is the
            // current tick count plus the template's action_time.
            Mech.Data.Set("interval_time", CTools.TickCount() + _sprite.TemplateData.action_time);

            ClearState();
            base.Exit();
        }
        /// <summary>
        /// Update
        /// </summary>
        public override void Update()
        {
            base.Update();
            if (CGameMaster.Instance.MoudlePlay.World.SelfController != null && _actionTriggerDistance > 0)
            {
                if (CTools.IsNearVector(_sprite.Controller.Position, CGameMaster.Instance.MoudlePlay.World.SelfController.Position, _actionTriggerDistance, true))
                {
                    if (LerpKey == 0)
                    {
                        LerpKey = 1;
                        m_TimeStart = 0;
                        m_TimeEnd = 0;
                        // This rotates the +Z axis onto the horizontal direction from the NPC
                        // model to the player, ignoring height.
                        m_QuaternionStart = Quaternion.FromToRotation(new Vector3(0, 0, 1), new Vector3(CGameMaster.Instance.MoudlePlay.World.SelfController.Position.x, 0, CGameMaster.Instance.MoudlePlay.World.SelfController.Position.z) - new Vector3(_sprite.ModelComponent.Position.x, 0, _sprite.ModelComponent.Position.z));
                    }

                    if (LerpKey == 1)
                    {
                        // Scaling by 5 makes the turn toward the player finish in about 0.2
                        // seconds.
                        m_TimeStart += Time.deltaTime * 5;
                        _sprite.ModelComponent.TransRotation = Quaternion.Lerp(_backQuat, m_QuaternionStart, m_TimeStart);

                        if (m_TimeStart >= 1.0f)
                        {
                            LerpKey = 2;
                        }
                    }

                    if (LerpKey == 2)
                    {
                        // Once the turn is done, the model snaps to face the player every frame as
                        // the player moves.
                        _sprite.ModelComponent.TransRotation = Quaternion.FromToRotation(new Vector3(0, 0, 1), new Vector3(CGameMaster.Instance.MoudlePlay.World.SelfController.Position.x, 0, CGameMaster.Instance.MoudlePlay.World.SelfController.Position.z) - new Vector3(_sprite.ModelComponent.Position.x, 0, _sprite.ModelComponent.Position.z));
                    }

                    // The latest facing is kept so the turn-back starts from where the model
                    // actually points.
                    m_QuaternionEnd = _sprite.ModelComponent.TransRotation;
                }
                else
                {
                    // Player left the range: turn back to the saved facing over about 0.2 s, then
                    // leave. m_TimeEnd is reset on coming back into range and when the state is left.
                    LerpKey = 0;

                    m_TimeEnd += Time.deltaTime * 5;
                    CNpcSprite aSprite = CNpcStateTools.GetSpriteByMech(Mech);
                    aSprite.ModelComponent.TransRotation = Quaternion.Lerp(m_QuaternionEnd, _backQuat, m_TimeEnd);
                    if (m_TimeEnd >= 1.0f)
                    {
                        ChangeToControl();
                    }
                }
            }
        }
    }
}
