/*
 * Describes one dialogue group read from templates: the dialogue lines, three optional buttons
 * with visibility flags and name keys, a follow-up story list and answer options. The name and
 * text properties resolve stored keys through CTools.GetTaskDataTxt on each read. arrDialogGroup
 * turns the visible buttons into an ordered DialogBtnConfig array that is built once per group.
 */
using System.Collections.Generic;
using System.Linq;
using DataMaster;
using LiteCommon;

namespace RENLABEX.Data
{
    /// <summary>
    /// One visible button of a group; strBtnName holds the raw key, not translated text.
    /// </summary>
    public class DialogBtnConfig
    {
        public E_DialogBtnType eType;
        public string strBtnName;
    }

    public class TalkGroupData
    {
        [TemplateProperty("dialogList")]
        public TalkData[] dialogList;

        /// <summary>
        /// 接受按钮可见
        /// </summary>
        [TemplateProperty("acceptBtn")]
        public int acceptBtn;

        /// <summary>
        /// Any acceptBtn above 0 shows the button, and 0 or a negative value hides it; the giveup
        /// and story flags follow the same rule.
        /// </summary>
        public bool bAcceptBtn
        {
            get
            {
                if (this.acceptBtn <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 接受按钮名字
        /// </summary>
        [TemplateProperty("acceptBtnName")]
        public string acceptBtnName = "";

        /// <summary>
        /// The getter translates the stored key while the setter stores its argument raw, so
        /// setting a key and reading it back returns the translated text, not the value set.
        /// </summary>
        public string acceptBtnNameTxt
        {
            get { return CTools.GetTaskDataTxt(acceptBtnName); }
            set { acceptBtnName = value; }
        }

        /// <summary>
        /// 放弃按钮可见
        /// </summary>
        [TemplateProperty("giveupBtn")]
        public int giveupBtn;

        public bool bGiveupBtn
        {
            get
            {
                if (this.giveupBtn <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 放弃按钮名字
        /// </summary>
        [TemplateProperty("giveupBtnName")]
        public string giveupBtnName = "";

        public string giveupBtnNameTxt
        {
            get { return CTools.GetTaskDataTxt(giveupBtnName); }
            set { giveupBtnName = value; }
        }

        /// <summary>
        /// 剧情按钮可见
        /// </summary>
        [TemplateProperty("storyBtn")]
        public int storyBtn;

        public bool bStoryBtn
        {
            get
            {
                if (this.storyBtn <= 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 剧情按钮名字
        /// </summary>
        [TemplateProperty("storyBtnName")]
        public string storyBtnName = "";

        public string storyBtnNameTxt
        {
            get { return CTools.GetTaskDataTxt(storyBtnName); }
            set { storyBtnName = value; }
        }

        /// <summary>
        /// 剧情后续
        /// </summary>
        [TemplateProperty("storyContentList")]
        public TalkData[] storyContentList;

        /// <summary>
        /// 回答选项
        /// </summary>
        [TemplateProperty("anwerOptionList")]
        public DialogAnswerOption[] anwerOptionList;

        /// <summary>
        /// Compares by reference, so only the same DialogAnswerOption object held in
        /// anwerOptionList matches. Returns -1 when the option is absent, and throws if the list
        /// was never filled.
        /// </summary>
        public int AnswerIndex(DialogAnswerOption aAnswer)
        {
            for (int i = 0; i < anwerOptionList.Length; i++)
            {
                if (anwerOptionList[i] == aAnswer) return i;
            }
            return -1;
        }

        /// <summary>
        /// Cache for arrDialogGroup; it stays null while no button is visible.
        /// </summary>
        private DialogBtnConfig[] arrDialogGroupBtn;

        public DialogBtnConfig[] arrDialogGroup
        {
            get
            {
                // Built on the first read that finds a visible button, in the fixed order Accept,
                // GiveUp, Story; acceptBtn 1, giveupBtn 0 and storyBtn 2 give [Accept, Story].
                // Once built it is not refreshed, so later changes to the flags or names are not
                // reflected.
                if (arrDialogGroupBtn == null)
                {
                    List<DialogBtnConfig> ltBtn = new List<DialogBtnConfig>();
                    if (this.bAcceptBtn)
                    {
                        DialogBtnConfig aBtn = new DialogBtnConfig();
                        aBtn.eType = E_DialogBtnType.Accept;
                        aBtn.strBtnName = this.acceptBtnName;
                        ltBtn.Add(aBtn);
                    }
                    if (this.bGiveupBtn)
                    {
                        DialogBtnConfig aBtn = new DialogBtnConfig();
                        aBtn.eType = E_DialogBtnType.GiveUp;
                        aBtn.strBtnName = this.giveupBtnName;
                        ltBtn.Add(aBtn);
                    }
                    if (this.bStoryBtn)
                    {
                        DialogBtnConfig aBtn = new DialogBtnConfig();
                        aBtn.eType = E_DialogBtnType.Story;
                        aBtn.strBtnName = this.storyBtnName;
                        ltBtn.Add(aBtn);
                    }
                    // With no visible button the cache stays null, the getter returns null, and
                    // the list is rebuilt on every read.
                    if (ltBtn.Count > 0)
                    {
                        arrDialogGroupBtn = ltBtn.ToArray();
                    }
                }
                return arrDialogGroupBtn;
            }
        }
    }

    /// <summary>
    /// One answer choice; like the button names, its three text properties translate the stored
    /// keys on read and store raw values on write.
    /// </summary>
    public class DialogAnswerOption
    {
        /// <summary>
        /// id表
        /// </summary>
        [TemplateProperty("modelId")]
        public int modelId;

        public string noteTxt
        {
            get { return CTools.GetTaskDataTxt(note); }
            set { note = value; }
        }

        /// <summary>
        /// 按钮文本
        /// </summary>
        [TemplateProperty("note")]
        public string note = "";

        public string speakerTxt
        {
            get { return CTools.GetTaskDataTxt(speaker); }
            set { speaker = value; }
        }

        /// <summary>
        /// 说话人
        /// </summary>
        [TemplateProperty("speaker")]
        public string speaker = "";

        public string speakContentTxt
        {
            get { return CTools.GetTaskDataTxt(speakContent); }
            set { speakContent = value; }
        }

        /// <summary>
        /// 说话内容
        /// </summary>
        [TemplateProperty("speakContent")]
        public string speakContent = "";

        /// <summary>
        /// 关联任务
        /// </summary>
        [TemplateProperty("taskId")]
        public int taskId;
    }
}
