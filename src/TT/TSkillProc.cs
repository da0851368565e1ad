/*
 * Attaches a BindBody effect to this object and makes sure the clip it names in strBindAniName
 * carries an OnSkillBegin event at time 0. The clip comes from the first Animation found on this
 * object or its children. Assigning bindEffect stores the value and runs this setup at once, and
 * BrushBindEffect reruns it for the stored value after the clip list has changed. A missing effect
 * or Animation logs an error and stops. A missing clip only logs a warning, after the effect has
 * already been bound.
 */
using UnityEngine;

namespace TT
{
    /// <summary>
    /// 统一技能动待中绑定的触发特效
    /// 一些动作中存在着触发效果,有些模型播放攻击动作后会在手上绑定特效,比如火球等,另一种情况有攻击动作会再切换武器，比如射箭，
    /// 我们规则将攻击动作都处理成1s播放完成
    /// 火球类的动作，就需要在角色身上绑定一个特效，这个特效在绑定时没有激活，然后通过用事件的方法激活特效
    /// 切换武器的动作，也同样需要，需要在切换之前绑定特效，并激活，这样这种动作就都是发射动作
    /// 
    /// 具体做法是在播放攻击动作前先绑定特效
    /// </summary>
    [UnConfuseAll]
    public class TSkillProc : MonoBehaviour
    {
        public BindBody _bindEffect=null;
        /// <summary>
        /// 绑定的特效,特效中包含特效的发射动作时机
        /// </summary>
        public BindBody bindEffect
        {
            get { return _bindEffect; }
            set
            {
                _bindEffect = value;
                SetBindEffect(_bindEffect);                  
            }
        }

        /// <summary>
        /// 刷新呈现绑定之前可能绑定了动作，但是列表切换了里面内容后需要通过此次，重新绑定
        /// </summary>
        public void BrushBindEffect()
        {
            if (_bindEffect)
            {
                SetBindEffect(_bindEffect);
            }
        }

       /// <summary>
       /// 设置绑定的动作
       /// </summary>
       /// <param name="beff"></param>
        public void SetBindEffect(BindBody beff)
        {
            if (!beff)
            {
                Debug.LogError("没有设置绑定的特效");
                return;
            }

            beff.SetBindBody(transform);

            Animation ani = transform.GetComponentInChildren<Animation>();

            if (ani == null)
            {
                Debug.LogError("没有动作");
                return;
            }

            AnimationEvent ae = new AnimationEvent();

            ae.time = 0;
            ae.functionName = "OnSkillBegin";

            AnimationClip ac=ani.GetClip(beff.strBindAniName);
            if (ac!=null)
            {
                // Repeated calls, such as from BrushBindEffect, reach the same clip, so an
                // existing OnSkillBegin event at time 0 is not added a second time.
                if (!System.Array.Exists(ac.events, e => e.functionName == ae.functionName && e.time == ae.time))
                {
                    ac.AddEvent(ae);
                }
            }
            else
            {
                Debug.LogWarning("没有设置攻击动作,动作名称必须为"+"attack");
            }
           
            
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
