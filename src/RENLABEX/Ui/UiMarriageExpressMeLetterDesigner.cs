/*
 * Runs the confession letter screen in stages. Init shows only the open button, and ShowFinished
 * starts the idle effect and switches to the letter's music. Clicking open hides the button and
 * starts the opening effect, whose load callback puts the ring icon into the effect, and after 1.3
 * seconds reveals and fills the letter content. The answer buttons pass to the logic object, and
 * agreeing is first confirmed through a message box. Release stops the effects, removes the load
 * handler, cancels any pending reveal and restarts the world's background music.
 */
using UnityEngine;
namespace RENLABEX.Ui
{

    public class UiMarriageExpressMeLetterDesigner : NGUIDesignerBase
    {
        [SerializeField, Header("开启特效")]
        private UiEffectLoadPanel OpenEffect;
        [SerializeField, Header("点击开启")]
        private GameObject OpenLetterBtn;
        [SerializeField, Header("表白信内容节点")]
        private GameObject ContentRoot;
        [SerializeField, Header("表白信打开前的特效")]
        private UiEffectLoadPanel LetterOpenEffect;
        [SerializeField, Header("名字")]
        private UILabel NameLabel;
        [SerializeField, Header("文字的tabel")]
        private UITable ContentTable;
        [SerializeField, Header("表白内容")]
        private UILabel ContentLabel;
        [SerializeField, Header("赠送戒指的文字")]
        private UILabel LoveItemLabel;
        [SerializeField, Header("赠送者名字文字")]
        private UILabel FromNameLabel;
        [SerializeField, Header("同意")]
        private GameObject AgreeBtn;
        [SerializeField, Header("再想想")]
        private GameObject ThinkBtn;
        [SerializeField, Header("拒绝")]
        private GameObject RefuseBtn;
        [SerializeField, Header("戒指icon")]
        private RenlabexUISprite RingIcon;

        private UiMarriageExpressMeLetterLogic mLogic;
        /// <summary>
        /// Audio ID passed to AudioPlay as background music while this screen is shown.
        /// </summary>
        const int BGMId = 91901605;

        public override void Release()
        {
            if (OpenEffect != null)
                OpenEffect.SetActive(false);
            if (LetterOpenEffect != null)
            {
                // Unsubscribed so the effect panel no longer calls back into a released designer.
                LetterOpenEffect.EventOnEffectLoadedNotify -= OnEffectLoaded;
                LetterOpenEffect.SetActive(false);
            }
            // Cancels a reveal scheduled by ClickOpenBtn if the screen closes within 1.3 seconds
            // of opening the letter; the string must match the method name.
            CancelInvoke("ShowLetterContent");
            // Restores the world music that ShowFinished replaced.
            RENLABEX.Game.CGameMaster.Instance.MoudlePlay.World.PlayBGM();
            base.Release();
        }

        public override void Init()
        {
            base.Init();
            mLogic = UiLogic as UiMarriageExpressMeLetterLogic;
            ToolsForUI.AddClickEvent(OpenLetterBtn, ClickOpenBtn);
            ToolsForUI.AddClickEvent(AgreeBtn, ClickAgreeBtn);
            ToolsForUI.AddClickEvent(ThinkBtn, ClickThinkBtn);
            ToolsForUI.AddClickEvent(RefuseBtn, ClickRefuseBtn);
            ToolsForUI.FastSetActive(OpenLetterBtn, true);
            ToolsForUI.FastSetActive(ContentRoot, false);
        }

        public override void ShowFinished()
        {
            base.ShowFinished();
            if (OpenEffect != null)
                OpenEffect.SetActive(true);
            RENLABEX.Game.CGameMaster.Instance.AudioPlay.Play(BGMId, RENLABEX.Game.CLogicAudioPlay.AudioType.BGM, null);
        }

        private void ClickOpenBtn(GameObject go)
        {
            if (OpenEffect != null)
                OpenEffect.SetActive(false);
            ToolsForUI.FastSetActive(OpenLetterBtn, false);
            if (LetterOpenEffect != null)
            {
                // The ring icon inside the effect can only be set once the effect has loaded, so
                // the icon is assigned in this handler instead of here.
                LetterOpenEffect.EventOnEffectLoadedNotify += OnEffectLoaded;
                LetterOpenEffect.SetActive(true);
            }
            // The reveal is delayed by 1.3 seconds through Unity's Invoke by method name,
            // independent of when the effect finishes loading.
            Invoke("ShowLetterContent", 1.3f);
        }

        //特效播放好之后赋值
        private void OnEffectLoaded()
        {
            if (LetterOpenEffect != null)
            {
                var SelectRingEffect = LetterOpenEffect.gameObject.GetComponentInChildren<UiMarriageSelectRingEffectPanel>();
                if (SelectRingEffect != null)
                {
                    // A ring id missing from ItemBaseData leaves the effect's icon unset.
                    if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(mLogic.Applyinfo.ring))
                        SetSpriteIcon(SelectRingEffect.RingIcon, LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[mLogic.Applyinfo.ring].icon);
                }
            }
        }

        /// <summary>
        /// 显示表白内容
        /// </summary>
        private void ShowLetterContent()
        {
            ToolsForUI.FastSetActive(ContentRoot, true);
            SetLetterContent();
        }

        /// <summary>
        /// 赋值
        /// </summary>
        private void SetLetterContent()
        {
            if (mLogic != null)
            {
                // The addressee is the local role, while the sender's name comes from the
                // application info.
                SetLabelText(NameLabel, RENLABEX.Game.CGameMaster.Instance.MoudlePlay.RoleInfo.RoleName);
                SetLabelText(ContentLabel, mLogic.Applyinfo.contactWord);
                SetLabelText(FromNameLabel, CTools.GetTextByStrID(90161556, mLogic.Applyinfo.basicInfo.name));
                if (LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict.ContainsKey(mLogic.Applyinfo.ring))
                {
                    SetLabelText(LoveItemLabel, CTools.GetTextByStrID(90161555, LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[mLogic.Applyinfo.ring].name));
                    SetSpriteIcon(RingIcon, LiteExtra.AData<RENLABEX.Data.ItemBaseData>.Dict[mLogic.Applyinfo.ring].icon);
                }

                // Repositioned after all labels change so the table lays out its rows with their
                // new sizes.
                if (ContentTable != null)
                    ContentTable.Reposition();
            }
        }

        private void ClickAgreeBtn(GameObject go)
        {
            var msgBoxLogic = new UiMessageBoxLogic();
            // Agreeing and closing run only when the confirmation is accepted.
            UiMessageBoxLogic.DelegateBtnCallBack callback = () =>
            {
                mLogic.ClickAgree();
                mLogic.Close();
            };
            // Without application info no box opens, so the click does nothing.
            if (mLogic.Applyinfo != null)
            {
                msgBoxLogic.OpenAskBox(CTools.GetTextByStrID(90161574, mLogic.Applyinfo.basicInfo.name), callback);
            }
        }

        private void ClickThinkBtn(GameObject go)
        {
            mLogic.ClickThink();
        }

        private void ClickRefuseBtn(GameObject go)
        {
            mLogic.ClickRefuse();
        }
    }
}
