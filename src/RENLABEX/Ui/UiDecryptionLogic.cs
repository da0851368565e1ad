/*
 * Runs a jade-sequence puzzle for an organ. The organ supplies how many jades are active and the
 * order in which they must be clicked. Open(organ, callback) stores the organ and result callback,
 * resets the click list and opens the window, which reloads the puzzle parameters and clears three
 * round slots. ClickJade checks each click against the sequence, raises a ray event between
 * consecutive correct jades and a win event when the sequence is complete. A wrong click records a
 * failed round, and filling all three rounds raises a loss. SendSever reports the win flag to the
 * stored callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENLABEX.Game;
using RENLABEX.Data;
using message;

namespace RENLABEX.Ui
{
    public class UiDecryptionLogic : BomberUiLogicBase
    {
        private const string const_strDecryptionPath = "Assets/Source_UI/UISource/Source_Prefab/package_ui_Riddle_SnakeLockWindow/ui_Riddle_SnakeLockWindow.prefab";
        public Game.CMoudlePlay m_aMoudlePlay;

        COrganSpriteBase m_aOrgan;
        int m_nOpenJadeNum;
        int[] m_nArySelectJade;
        DecryptionGameState[] m_aGameState;
        int m_nGameIndex;
        List<int> m_ltClickJade;
        public int OpenJadeNum { get { return m_nOpenJadeNum; } }
        public int[] ArySelectJade { get { return m_nArySelectJade; } }
        public DecryptionGameState[] GameState { get { return m_aGameState; } }
        /// <summary>
        /// Callback given to Open(organ, callback); it is cleared on Close, so SendSever after a
        /// close reports nothing.
        /// </summary>
        UiOrganUnlockCrowbarLogic.DelegateOrganOprateResult m_evtResult;
        /// <summary>
        /// Set true when the sequence is completed and false when all round slots fill; neither
        /// InitParam nor Close resets it.
        /// </summary>
        bool bGameWin = false;
        public UiDecryptionLogic(Game.CMoudlePlay _moudlePlay)
        {
            m_aMoudlePlay = _moudlePlay;
        }


        /// <summary>
        /// This overload creates the click list that ClickJade and Close use, so it has to come
        /// before them.
        /// </summary>
        public void Open(Game.COrganSpriteBase aOrgan, UiOrganUnlockCrowbarLogic.DelegateOrganOprateResult evtResult)
        {
            m_aOrgan = aOrgan;
            m_evtResult = evtResult;
            m_ltClickJade = new List<int>();
            Open();
        }


        void InitParam()
        {
            if (m_aOrgan != null)
            {
                m_nOpenJadeNum = m_aOrgan.DecryptionActiveJade;
                // The sequence is taken only when at least one jade is active and the organ has a
                // sequence; otherwise an error is logged and the previous array is kept.
                if (m_nOpenJadeNum > 0 && m_aOrgan.DecryptionSelectJade != null)
                {
                    m_nArySelectJade = m_aOrgan.DecryptionSelectJade;
                }
                else
                {
                    LiteCommon.BLog.E("Decryption Game Param null  " + this.ToString());
                }
            }
            // On every open the three round slots start as None and the round index restarts at
            // zero.
            m_aGameState = new DecryptionGameState[3];
            m_nGameIndex = 0;
        }

        public override void Open()
        {
            InitParam();
            AddNeedResources(const_strDecryptionPath, TUiResourceType.EUi, false);
            base.Open();
        }

        public override void Close()
        {
            m_ltClickJade.Clear();
            m_evtResult = null;
            base.Close();
        }

        public void SendSever()
        {
            if (m_evtResult != null)
            {
                m_evtResult.Invoke(bGameWin);
            }
        }

        /// <summary>
        /// Records a round result in the next free slot, but only if it differs from the value
        /// already there; since slots start as None, passing None records nothing. Once the index
        /// reaches 3, each call raises a loss and clears the win flag. For example, three wrong
        /// clicks fill slots 0 to 2 with Off, and the third call reports the loss. Every call ends
        /// by raising EventUpdateResultDecryption.
        /// </summary>
        public void SetNewDecryptionResult(DecryptionGameState _state)
        {
            if (m_nGameIndex < m_aGameState.Length)
            {
                if (_state != m_aGameState[m_nGameIndex])
                {
                    m_aGameState[m_nGameIndex] = _state;
                    m_nGameIndex++;
                }
            }

            if (m_nGameIndex >= m_aGameState.Length)
            {
              
                if (EventDecryptionResult != null)
                {
                    EventDecryptionResult.Invoke(false);
                }
                bGameWin = false;
            }

          
            if (EventUpdateResultDecryption != null)
            {
                EventUpdateResultDecryption.Invoke();
            }
        }

        /// <summary>
        /// Returns false and records an Off round when the sequence is already complete or the
        /// index is not the next expected jade; both cases restart the click list. Example with
        /// sequence 4, 1, 3: clicks 4 and 1 are accepted, and the second raises a ray from 4 to 1.
        /// Clicking 2 next clears the list and records Off. Clicking 3 instead sets the win flag,
        /// raises a win event and then a ray from 1 to 3.
        /// </summary>
        public bool ClickJade(int index)
        {
            if (m_nArySelectJade.Length <= m_ltClickJade.Count)
            {
                m_ltClickJade.Clear();
                SetNewDecryptionResult(DecryptionGameState.Off);
                return false;
            }
            if (m_nArySelectJade[m_ltClickJade.Count] != index)
            {
                m_ltClickJade.Clear();
                SetNewDecryptionResult(DecryptionGameState.Off);
                return false;
            }
            m_ltClickJade.Add(index);
            if (m_nArySelectJade.Length <= m_ltClickJade.Count)
            {
                bGameWin = true;
                if (EventDecryptionResult != null)
                {
                    EventDecryptionResult.Invoke(true);
                }
            }
            // The ray joins the previous and the newest accepted jades, so the first click of a
            // run draws nothing.
            if (EventUpdateRay != null && m_ltClickJade.Count >= 2)
            {
                EventUpdateRay.Invoke(m_ltClickJade[m_ltClickJade.Count - 2], m_ltClickJade[m_ltClickJade.Count - 1]);
            }
            return true;
        }

        public void StartDecryption()
        {
            if (EventUpdateDecryption != null)
            {
                EventUpdateDecryption.Invoke();
            }
        }

        public void CloseDecryption()
        {
            Close();
        }

        /// <summary>
        /// Defeat and Victory are aliases with the same values as Off and Win.
        /// </summary>
        public enum DecryptionGameState
        {
            None,
            Win,
            Off,
            Defeat = Off,
            Victory = Win,
        }

        /// <summary>
        /// puzzle_para values 1, 2, 3, 5, 7 and 9 give 1, values 4, 6 and 8 give 0.5, and any other
        /// value gives 0.
        /// </summary>
        public float GetShowIntervaltime()
        {
            switch (m_aOrgan.TemplateData.puzzle_para)
            {
                case 1:
                case 2:
                case 3:
                case 5:
                case 7:
                case 9:
                    return 1f;
                case 4:
                case 6:
                case 8:
                    return 0.5f;
            }
            return 0;
        }

        /// <summary>
        /// Always returns three entries, each 0 unless set. puzzle_para 5 or 6 sets the first
        /// entry, 7 or 8 the first two, and 9 all three. Random.Range with int arguments excludes
        /// the upper bound, so each set entry is 1 to 4.
        /// </summary>
        public int[] GetShowIntervalAngle()
        {
            int[] aryAngle = new int[3];
            switch (m_aOrgan.TemplateData.puzzle_para)
            {
                case 5:
                case 6:
                    aryAngle[0] = UnityEngine.Random.Range(1, 5);
                    break;
                case 7:
                case 8:
                    aryAngle[0] = UnityEngine.Random.Range(1, 5);
                    aryAngle[1] = UnityEngine.Random.Range(1, 5);
                    break;
                case 9:
                    aryAngle[0] = UnityEngine.Random.Range(1, 5);
                    aryAngle[1] = UnityEngine.Random.Range(1, 5);
                    aryAngle[2] = UnityEngine.Random.Range(1, 5);
                    break;
            }
            return aryAngle;
        }

        public delegate void DeleGateUpdateRay(int nStart, int nEnd);
        public DeleGateUpdateRay EventUpdateRay;

        public delegate void DelegateDecryptionResult(bool bWin);
        public DelegateDecryptionResult EventDecryptionResult;

        public delegate void DelegateUpdateDecryption();
        public DelegateUpdateDecryption EventUpdateDecryption;
        public DelegateUpdateDecryption EventUpdateResultDecryption;

        public override E_UIWindow_Level UIWindowLevel()
        {
            return E_UIWindow_Level.E_UIWindow_Level_PopUI;
        }

        public override bool AutoPop()
        {
            return true;
        }
    }

}
