/*
 * Panel that shows itself only for one configured job type and sex, replaying its tweens each time
 * it appears. Callers pass the current job id and sex to SetData; a matching panel activates and
 * others hide.
 */
using RENLABEX.Ui;
using UnityEngine;


namespace RENLABEX.Ui
{
    [BomberUiPanelEditor]
    public class UiProfessionalTendencyPanel : NGUIPanelBase
    {
        //下面属性配置角色
        [Header("职业类型和性别")]
        [Space(15)]
        public eJobType jobType;
        public E_Sex sex;

        [Header("对应播放的Tween动画")]
        public UITweener[] tweenerArr;

        public string Description
        {
            get;
            private set;
        }

        public void SetData(int _jobid,int _sex)
        {
            // Compared as ints, so _jobid must be an eJobType number, e.g. 10000003 for a panel
            // set to JOB_BANSHAN.
            if ((int)jobType == _jobid && (int)sex == _sex)
            {
                this.gameObject.SetActive(true);
                PlayTweener();
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 播放tweener效果
        /// </summary>
        void PlayTweener()
        {
            for (int i = 0; i < this.tweenerArr.Length; i++)
            {
                if (this.tweenerArr[i] != null)
                {
                    // Resetting first makes every show restart the tween from its beginning; null
                    // entries are skipped.
                    this.tweenerArr[i].ResetToBeginning();
                    this.tweenerArr[i].PlayForward();
                }
            }
        }

        public enum eJobType
        {
            JOB_MOJIN = 10000001,
            JOB_BANSHAN = 10000003,
            JOB_XIELING = 10000002,
            JOB_OTHER = 10000004,
        }

    }

}
