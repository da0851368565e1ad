/*
 * Controls one jade on the decryption board through two separate state machines.
 * DecryptionGameJadeState chooses which of the active, inactive, selected and warning objects is
 * shown and whether the jade's collider takes clicks. JadeSelectState chooses which of four effect
 * objects is shown. SetUp gives the jade the logic and a 1-based number and hooks the click
 * handler, which asks the logic whether the click is accepted. Timed changes go through
 * DelaySetState, whose callbacks apply only while the matching version counter is unchanged, so
 * any newer state change cancels them.
 */
using UnityEngine;

using RENLABEX.Ui;

namespace RENLABEX.Ui
{
	public class UiDecryptionJadePanel:NGUIPanelBase
	{
		public enum DecryptionGameJadeState
		{
			None,
			UnActice,
			Actice,
			Select,
			Warn,
		}

		public enum JadeSelectState
		{
			None,
			Initial,
			Loop,
			Win,
			Lose,
		}

		JadeSelectState m_EJadestate = JadeSelectState.None;

		/// <summary>
		/// Bumped on every SetJabeState call, so a pending delayed effect change is dropped once
		/// any effect state is set.
		/// </summary>
		int m_nJadeStateVersion = 0;

        public GameObject m_objColldier;
		public GameObject m_objActivate;
		public GameObject m_objUnActivate;
		public GameObject m_objSelect;
		public GameObject m_objWarn;
		public GameObject m_ObjEffectsInitial;
		public GameObject m_ObjEffectsLoop;
		public GameObject m_ObjEffectsWin;
		public GameObject m_ObjEffectsLose;


		DecryptionGameJadeState m_eState = DecryptionGameJadeState.None;

		/// <summary>
		/// Bumped whenever SetState actually changes the state, so a delayed SetState applies only
		/// if no change came in between.
		/// </summary>
		int m_nStateVersion = 0;

		UiDecryptionLogic m_uiLogic = null;

        /// <summary>
        /// Looked up from m_objColldier the first time SetCollider runs and then kept.
        /// </summary>
        Collider m_cJadeCollider;

		/// <summary>
		/// 1-based jade number passed to ClickJade. It is -1 until SetUp is called.
		/// </summary>
		int m_nJadeIndex = -1;

		public override void Init()
		{
			base.Init ();
		}

		void SetCollider(bool bOnClick)
		{
			if (m_objColldier != null && m_cJadeCollider == null) {
				m_cJadeCollider = m_objColldier.GetComponent<Collider> ();
			}
			if (m_cJadeCollider != null) {
				m_cJadeCollider.enabled = bOnClick;
			}
		}

		public override void Release()
		{
			base.Release ();
		    if(m_objColldier != null)
            {
                UIEventListener.Get(m_objColldier).onClick -= OnCLickJade;
            }   
		}

		/// <summary>
		/// Also shows the collider object. Its Collider component stays disabled until the state
		/// becomes Actice.
		/// </summary>
		public void SetUp(UiDecryptionLogic uiLogic, int index)
		{
			m_uiLogic = uiLogic;

            m_nJadeIndex = index;
            if(m_objColldier != null)
            {
                UIEventListener.Get(m_objColldier).onClick += OnCLickJade;
            }

            SetAction(m_objColldier , true);
		}

		/// <summary>
		/// An accepted click marks the jade as selected. A rejected click shows the warning, which
		/// reverts after half a second.
		/// </summary>
		void OnCLickJade(GameObject go)
		{
			if (m_uiLogic != null) {
				if (m_uiLogic.ClickJade (m_nJadeIndex)) {
					SetState (DecryptionGameJadeState.Select);
				} else {
					SetState (DecryptionGameJadeState.Warn);
				}
			}
		}


		void SetAction(GameObject obj , bool bAction)
		{
			if (obj != null) {
				obj.SetActive (bAction);
			}
		}

		/// <summary>
		/// Called by the designer's highlight sequence. When the effect was idle, it plays Initial
		/// before Loop.
		/// </summary>
		public void PlayStartAnimator()
		{
			SetState (DecryptionGameJadeState.Select);
			SetJabeState (JadeSelectState.Loop);
		}

		public void StopStartAnimator()
		{
			SetState (DecryptionGameJadeState.Actice);
			SetJabeState (JadeSelectState.None);
		}

		void DelaySetState(DecryptionGameJadeState _state,float time)
		{
			// The version is captured now and compared when the timer fires, so a state set in
			// between takes priority.
			int version = m_nStateVersion;
			TimeCallBack.DelegateNormalCallBack dele = (object e) => {
				if (version == m_nStateVersion) {
					SetState (_state);
				}
			};
			TimeCallBack.BeginForNormalCallBack (this,time,dele);
		}

		void DelaySetState(JadeSelectState _state,float time)
		{
			int version = m_nJadeStateVersion;
			TimeCallBack.DelegateNormalCallBack dele = (object e) => {
				if (version == m_nJadeStateVersion) {
					SetJabeState (_state);
				}
			};
			TimeCallBack.BeginForNormalCallBack (this,time,dele);
		}


		public void SetState(DecryptionGameJadeState _state)
		{
			// Setting the current state again does nothing and does not bump the version, so a
			// pending delayed change still applies.
			if (m_eState == _state) {
				return;
			}
			m_nStateVersion++;
			switch (_state) {
			// None hides the active, select and warn objects as UnActice does, but it leaves the
			// effect state unchanged.
			case DecryptionGameJadeState.None:
				SetCollider(false);
				SetAction (m_objActivate, false);
				SetAction (m_objSelect, false);
				SetAction (m_objWarn, false);
				SetAction (m_objUnActivate, true);
				break;
			case DecryptionGameJadeState.UnActice:
				SetCollider(false);
				SetAction (m_objActivate, false);
				SetAction (m_objSelect, false);
				SetAction (m_objWarn, false);
				SetAction (m_objUnActivate, true);
				SetJabeState (JadeSelectState.None);
				break;
			case DecryptionGameJadeState.Actice:
				SetAction (m_objSelect, false);
				SetAction (m_objUnActivate, false);
				SetAction (m_objWarn, false);
				SetAction (m_objActivate, true);
				SetCollider (true);
				SetJabeState (JadeSelectState.None);
				break;
			case DecryptionGameJadeState.Select:
				SetAction (m_objUnActivate, false);
				SetAction (m_objWarn, false);
				SetCollider(false);
				SetAction (m_objSelect, true);
				SetAction (m_objActivate, true);
				SetJabeState (JadeSelectState.Loop);
				break;
			case DecryptionGameJadeState.Warn:
				SetAction (m_objUnActivate, false);
				SetCollider(false);
				SetAction (m_objSelect, false);
				SetAction (m_objActivate, false);
				SetAction (m_objWarn, true);
				SetJabeState (JadeSelectState.None);
				// m_eState still holds the state from before Warn at this point. After 0.5 seconds
				// the jade returns to that state unless another state was set in the meantime.
				DelaySetState (m_eState, 0.5f);
				break;
			}
			m_eState = _state;
		}

		public void SetJabeState(JadeSelectState _State)
		{
			// Loop requested from None becomes Initial, which plays for 0.5 seconds and then moves
			// on to Loop. From any other effect state, Loop is shown directly.
			if(_State == JadeSelectState.Loop && m_EJadestate == JadeSelectState.None)
			{
				_State = JadeSelectState.Initial;
			}

			m_EJadestate = _State;
			m_nJadeStateVersion++;

			switch (m_EJadestate) {
			case JadeSelectState.None:
				SetAction(m_ObjEffectsInitial,false);
				SetAction(m_ObjEffectsLoop,false);
				SetAction(m_ObjEffectsWin,false);
				SetAction(m_ObjEffectsLose,false);
				break;
			case JadeSelectState.Initial:
				SetAction(m_ObjEffectsInitial,true);
				SetAction(m_ObjEffectsLoop,false);
				SetAction(m_ObjEffectsWin,false);
				SetAction(m_ObjEffectsLose,false);
				DelaySetState(JadeSelectState.Loop, 0.5f);
				break;
			case JadeSelectState.Loop:
				SetAction(m_ObjEffectsInitial,false);
				SetAction(m_ObjEffectsLoop,true);
				SetAction(m_ObjEffectsWin,false);
				SetAction(m_ObjEffectsLose,false);
				break;
		    case JadeSelectState.Win:
				SetAction(m_ObjEffectsInitial,false);
				SetAction(m_ObjEffectsLoop,false);
				SetAction(m_ObjEffectsWin,true);
				SetAction(m_ObjEffectsLose,false);
				break;
		    case JadeSelectState.Lose: 
				SetAction(m_ObjEffectsInitial,false);
				SetAction(m_ObjEffectsLoop,false);
				SetAction(m_ObjEffectsWin,false);
				SetAction(m_ObjEffectsLose,true);
				break;

			}
		}

	}
}
