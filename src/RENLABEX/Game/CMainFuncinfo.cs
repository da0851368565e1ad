/*
 * CMainFuncinfo holds the open and closed flags of one menu function, copied from a FunctionData
 * message by SetMainFuncinfo or set directly by SetUnLock and SetLock. The menu row for the
 * function id is looked up lazily in AData<MeunButtonData>.Dict the first time MainFuncData is
 * read, and is then cached. EntryVisible combines that row's is_control setting with the main flag
 * and the externally set special flag to decide whether the entry is shown. Only the main and
 * special flags feed visibility; the level, interest and task flags are only stored and exposed.
 */
using RENLABEX.Data;
using LiteExtra;
using message;
using UnityEngine;

namespace RENLABEX.Game
{
    public class CMainFuncinfo
    {
        /// <summary>
        /// 玩法ID；对应功能的玩法ID 
        /// </summary>
        private int m_nMainFuncId;
        /// <summary>
        /// Cached menu row; stays null while no row is found, so each read of MainFuncData repeats
        /// the lookup until one exists.
        /// </summary>
        private MeunButtonData m_meunButtonData;
        /// <summary>
        /// 功能状态 true 开启 false关闭
        /// </summary>
        private bool m_nMainFuncState;
        /// <summary>
        /// 等级状态 true 开启 false关闭
        /// </summary>
        private bool m_nMainFuncLvlState;
        /// <summary>
        /// 兴趣状态 true 开启 false关闭
        /// </summary>
        private bool m_nMainFuncInterestState;
        /// <summary>
        /// 任务状态 true 开启 false关闭
        /// </summary>
        private bool m_nMainFuncTaskState;
        /// <summary>
        /// 限定状态，特殊的界面数值存储
        /// </summary>
        private bool m_nMainFuncSpecialState;
        /// <summary>
        /// 跳转类型
        /// </summary>
        private E_UIForType m_eType;

        /// <summary>
        /// Copies id, the four flags and the jump type from the message; the special flag is left
        /// as it was, false unless MainFuncSpecialState was set.
        /// </summary>
        public void SetMainFuncinfo(FunctionData data)
        {
            m_nMainFuncId = data.functionId;
            m_nMainFuncState = data.flag;
            m_nMainFuncLvlState = data.levelFlag;
            m_nMainFuncInterestState = data.interestFlag;
            m_nMainFuncTaskState = data.taskFlag;
            // The cast does not check gotoId, so a value with no matching E_UIForType member is
            // stored as it is.
            m_eType = (E_UIForType)data.gotoId;

            // This check runs after the flags are copied so that SetLock can overwrite them; in
            // single-language mode function 79000026 always ends fully locked, whatever the
            // message says.
            if (CGameMaster.Instance.BIsSingleVieLanguage && data.functionId == 79000026)
            {
                SetLock();
            }
        }

        /// <summary>
        /// Opens all four flags for the given id; the jump type and the special flag keep their
        /// previous values.
        /// </summary>
        public void SetUnLock(int id)
        {
            m_nMainFuncId = id;
            m_nMainFuncState = true;
            m_nMainFuncLvlState = true;
            m_nMainFuncInterestState = true;
            m_nMainFuncTaskState = true;
        }

        /// <summary>
        /// Closes the four flags only; the id, jump type and special flag are untouched.
        /// </summary>
        public void SetLock()
        {
            m_nMainFuncState = false;
            m_nMainFuncLvlState = false;
            m_nMainFuncInterestState = false;
            m_nMainFuncTaskState = false;
        }

        public int MainFuncId
        {
            get
            {
                return m_nMainFuncId;
            }
        }

        public bool MainFuncState
        {
            get
            {
                return m_nMainFuncState;
            }
        }

        public bool MainFuncLvlState
        {
            get
            {
                return m_nMainFuncLvlState;
            }
        }

        public bool MainFuncInterestState
        {
            get
            {
                return m_nMainFuncInterestState;
            }
        }

        public bool MainFuncTaskState
        {
            get
            {
                return m_nMainFuncTaskState;
            }
        }

        public bool MainFuncSpecialState
        {
            get
            {
                return m_nMainFuncSpecialState;
            }
            // The only way to change the special flag, which EntryVisible requires for entries
            // whose menu row has is_control set.
            set
            {
                m_nMainFuncSpecialState = value;
            }
        }

        /// <summary>
        /// With no menu row, the result is false. Otherwise an uncontrolled entry follows
        /// MainFuncState alone, and a controlled one needs both flags; for example is_control true,
        /// state true, special false gives hidden.
        /// </summary>
        public bool EntryVisible()
        {
            if (MainFuncData != null)
            {
                if (!MainFuncData.is_control)
                {
                    return MainFuncState;
                }
                else
                {
                    return MainFuncSpecialState && MainFuncState;
                }
            } 
            return false;
        }



        public E_UIForType EMainFuncUiType
        {
            get
            {
                return m_eType;
            }
        }

        public MeunButtonData MainFuncData
        {
            get
            {
                if (m_meunButtonData == null)
                {
                    AData<MeunButtonData>.Dict.TryGetValue(m_nMainFuncId, out m_meunButtonData);
                }

                if(m_meunButtonData == null)
                {
                    // Logs on every read that finds no row, so repeated reads for a bad id log
                    // repeatedly.
                    Debug.LogError("menu Data is null  id = " + m_nMainFuncId);
                }
                return m_meunButtonData;
            }
        }
    }
}
