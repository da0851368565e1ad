/*
 * Shows one profession card with name, level, trait icon and texts, background and an experience
 * bar, and reports clicks anywhere on the card through OnClickEvent. SetItem fills the static
 * parts and records a target level and experience. Update then moves a cached level and experience
 * toward that target a step per frame, rolling over levels with a level-up effect, so the bar
 * animates. Reset sets the cache to -1, so the next Update jumps straight to the target, and
 * UpdateExp re-reads the target from the same ProfessionInfo.
 */
using UnityEngine;
using RENLABEX.Ui;
using System;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiProfessionInfoPanel : NGUIPanelBase
    {
        [SerializeField, TooltipAttribute("图标")]
        UISprite icon;
        [SerializeField, TooltipAttribute("职业文本")]
        UILabel nameLabel;
        [SerializeField, TooltipAttribute("等级文本")]
        UILabel levelLabel;
        [SerializeField, TooltipAttribute("特性图标")]
        UISprite specialIcon;
        [SerializeField, TooltipAttribute("特性描述文本")]
        UILabel specialLabel;
        [SerializeField, TooltipAttribute("加成文本")]
        UILabel addedDescLabel;
        [SerializeField, TooltipAttribute("大背景图")]
        UITexture bgTexture;
        [SerializeField, TooltipAttribute("进度条")]
        UIProgressBar expProgressBar;
        [SerializeField, TooltipAttribute("进度值显示")]
        UILabel expProgressLabel;

        [HeaderAttribute("事件挂点")]
        [SerializeField, TooltipAttribute("点击整块事件")]
        GameObject clickBtn;

        [HeaderAttribute("特效挂点")]
        [SerializeField, TooltipAttribute("升级特效")]
        UiEffectLoadPanel levelupEff;
        [SerializeField, TooltipAttribute("升级大特效")]
        UiEffectLoadPanel levelupBigEff;

        /// <summary>
        /// Cast from UiLogic in Init.
        /// </summary>
        UiProfessionDetailLogic m_logic;
        /// <summary>
        /// Set by SetItem. Update does nothing while it is null, and UpdateExp requires it.
        /// </summary>
        ProfessionInfo info;

        /// <summary>
        /// Invoked with the current info when the card is clicked, and cleared in Release.
        /// </summary>
        public Action<ProfessionInfo> OnClickEvent;


        /// <summary>
        /// Level and experience the bar currently shows. -1 means nothing has been shown yet.
        /// </summary>
        private int cacheLevel = -1;
        private int cacheExp = -1;


        /// <summary>
        /// Values the bar animates toward, copied from info by SetItem and UpdateExp.
        /// </summary>
        private int targetLevel = -1;
        private int targetExp = -1;

        public override void Init()
        {
            m_logic = (UiProfessionDetailLogic)UiLogic;
            // Replaces any serialized value with the card's own object, so a click anywhere on the
            // card raises OnClickEvent.
            clickBtn = this.gameObject;
            if (clickBtn != null)
            {
                ToolsForUI.AddClickEvent(clickBtn, OnClickItem);
            }

            if (levelupEff != null)
            {
                levelupEff.UiLogic = UiLogic;
                levelupEff.Init();
            }

            if (levelupBigEff != null)
            {
                levelupBigEff.UiLogic = UiLogic;
                levelupBigEff.Init();
            }
            // Starts with an empty cache, so the first Update after SetItem shows the target
            // without animating.
            Reset();
            base.Init();
        }

        /// <summary>
        /// Resets the targets and drops the click subscriber. The info and the cached values are
        /// kept.
        /// </summary>
        public override void Release()
        {
            targetLevel = -1;
            targetExp = -1;

            OnClickEvent = null;

            if (levelupEff != null)
            {
                levelupEff.Release();
            }

            if (levelupBigEff != null)
            {
                levelupBigEff.Release();
            }

            base.Release();
        }

        /// <summary>
        /// 设置开放项
        /// </summary>
        /// <param name="info"></param>
        public void SetItem(ProfessionInfo info)
        {
            this.info = info;
            if (nameLabel != null)
            {
                nameLabel.text = CTools.GetTextByStrID(info.Template.name);
            }

            SetIcon(icon, info.Template.pic_id);

            if (levelLabel != null)
            {
                // Levels of 0 or below are shown as 1.
                levelLabel.text = CTools.GetTextByStrID(90090623, info.level > 0 ? info.level : 1);
            }

            SetIcon(specialIcon, info.Template.icon_id);

            SetTexture(bgTexture, info.Template.big_pic);


            if (specialLabel != null)
            {
                // Entry 0 of privilege_des is the trait text and entry 1 is the bonus text, so the
                // level template needs at least two entries.
                specialLabel.text = CTools.GetTextByStrID(info.LevelTemplate.privilege_des[0]);
            }

            if (addedDescLabel != null)
            {
                addedDescLabel.text = CTools.GetTextByStrID(info.LevelTemplate.privilege_des[1]);
            }

            // Only the targets change here. The bar catches up in Update.
            targetExp = info.exp;
            targetLevel = info.level;
            if (levelupEff != null)
            {
                // Effects start hidden and are turned on by ShowLevelupEffect when the animation
                // crosses a level.
                levelupEff.SetUpEffectShowSwitch(false);
            }

            if (levelupBigEff != null)
            {
                levelupBigEff.SetUpEffectShowSwitch(false);
            }
        }


        void ShowLevelupEffect()
        {

            if (levelupEff != null)
            {
                levelupEff.SetUpEffectShowSwitch(true);
            }

            if (levelupBigEff != null)
            {
                levelupBigEff.SetUpEffectShowSwitch(true);
            }


        }

        /// <summary>
        /// 点击事件
        /// </summary>
        /// <param name="go"></param>
        void OnClickItem(GameObject go)
        {
            if (OnClickEvent != null)
            {
                OnClickEvent(info);
            }
        }


        void Update()
        {
            if (info == null)
            {
                return;
            }

            bool needRefresh = false;

            // With an empty cache, both values jump to the target in one step.
            if (cacheExp == -1 || cacheLevel == -1)
            {
                if (cacheExp != targetExp)
                {
                    cacheExp = targetExp;
                    needRefresh = true;
                }
                if (cacheLevel != targetLevel)
                {
                    cacheLevel = targetLevel;
                    needRefresh = true;
                }
            }
            else
            {
                if (cacheExp != targetExp || cacheLevel != targetLevel)
                {
                    // A target behind the cache, such as after switching to a lower-level
                    // profession, clears the cache and returns. The next frame then jumps.
                    if (cacheLevel > targetLevel || (cacheLevel == targetLevel && cacheExp > targetExp))
                    {
                        Reset();
                        return;
                    }
                    // The step is 2% of the current level's levelup_exp, clamped to 1..999. For
                    // example, levelup_exp 500 gives 10 per frame, and 30 gives 0.6, which
                    // truncates to 0 and is then clamped to 1.
                    var deltaValue = (int)(info.GetLevelTemplate(cacheLevel).levelup_exp * 0.02f);
                    deltaValue = Mathf.Clamp(deltaValue, 1, 999);

                    int expValue = cacheExp + deltaValue;
                    // A cache already past the target was reset above, so the next Update jumps
                    // straight to the target.
                    if (cacheExp < targetExp || cacheLevel < targetLevel)
                    {
                        if (cacheLevel < targetLevel)
                        {
                            int maxExpValue = info.GetLevelTemplate(cacheLevel).levelup_exp;

                            // Rollover needs the step to overshoot the cap strictly. With cap 100
                            // and step 2, experience 98 becomes 100 and stays on that level, and
                            // the next frame's 102 resets it to 0 on the next level.
                            if (maxExpValue < expValue)
                            {
                                expValue = 0;
                                cacheLevel++;
                                ShowLevelupEffect();
                            }
                        }
                        else if (cacheLevel == targetLevel)
                        {
                            // On the target level, experience stops exactly at the target instead
                            // of passing it.
                            if (expValue >= targetExp)
                            {
                                expValue = targetExp;
                            }
                        }

                        cacheExp = expValue;
                    }

                    needRefresh = true;
                }
            }

            if (needRefresh)
            {
                var curValue = cacheExp;
                var maxValue = info.GetLevelTemplate(cacheLevel).levelup_exp;

                // At the template's max level, the bar is full and shows a fixed text instead of
                // the numbers.
                if (cacheLevel != info.Template.max_level)
                {
                    if (expProgressBar != null)
                    {
                        expProgressBar.value = (float)curValue / (float)maxValue;
                    }
                    if (expProgressLabel != null)
                    {
                        expProgressLabel.text = curValue + "/" + maxValue;
                    }
                }
                else
                {
                    if (expProgressBar != null)
                    {
                        expProgressBar.value = 1;
                    }

                    if (expProgressLabel != null)
                    {
                        expProgressLabel.text = CTools.GetTextByStrID(90099586);
                    }
                }
            }


        }

        /// <summary>
        /// Forces the next Update to jump straight to the target values.
        /// </summary>
        public void Reset()
        {
            cacheLevel = -1;
            cacheExp = -1;
        }


        /// <summary>
        /// Reloads the targets from the info passed to SetItem, so a changed level or experience
        /// animates from the cached values. It must not be called before SetItem.
        /// </summary>
        public void UpdateExp()
        {
            targetExp = info.exp;
            targetLevel = info.level;
        }
    }
}
