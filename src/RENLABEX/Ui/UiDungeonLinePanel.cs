/**
 * desc
 * 副本线图
 */

using UnityEngine;

namespace RENLABEX.Ui
{
    /// <summary>
    /// A single sprite drawn between two map points as a line. Its width, position and rotation
    /// come from the endpoints, and its icon comes from the line kind.
    /// </summary>
    public class UiDungeonLinePanel : NGUIPanelBase
    {
        /// <summary>
        /// Ten line kinds in big/small pairs. The big kinds set isNeedShow to true and the small
        /// ones to false. Only the two-way kinds set isTheSingle to false.
        /// </summary>
        public enum E_LineType:int
        {
            None =0,

            TwoWay_Big			= 1,	//- 双向大线图
            OneWayStart_Big		= 2,	//- 单向起始大线图
            OneWayEnd_Big		= 3,	//- 单向终结大线图
            OneWayMiddle_Big	= 4,	//- 单向中部大线图
            OneWayStartToEnd_Big= 5,    //- 目标副本的前置线图

            TwoWay_Small        = 6,    //- 双向小线图
            OneWayStart_Small   = 7,    //- 单向起始小线图
            OneWayEnd_Small     = 8,    //- 单向终结小线图
            OneWayMiddle_Small  = 9,    //- 单向中部小线图
            OneWayStartToEnd_Small= 10  //- 目标副本的前置线图
        }

        public UISprite             m_uiSprite                  = null;

        //####################################################################//

        [HeaderAttribute("单向线特效")]
        [SerializeField]
        private GameObject theSingleEffect;
         /// <summary>
         /// Each effect object is paired with the resource id and key flag that Release passes to
         /// RemoveUiEffect.
         /// </summary>
         [HeaderAttribute("双向线特效")]
        [SerializeField]
        private GameObject theDoublEffect;

        [HeaderAttribute("单向线特效初始长度")]
        [SerializeField]
        private float theSingleEffect_Wight = 100;

        [HeaderAttribute("双向线特效初始长度")]
        [SerializeField]
        private float theDoubleEffect_Wight = 100;

        //扩展特效
        private bool isTheSingle;
        /// <summary>
        /// Together with isTheSingle, these are set by the switch in Setup. The two key flags are
        /// passed by ref to RemoveUiEffect.
        /// </summary>
        private bool isNeedShow;
        private bool SingleEffectKey;
        private bool DoublEffectKey;
        //########################################################################//

        private int nBackWidth = 0;

        //########################################################################//

        public override void Init()
        {
            base.Init();
             // Keeps the prefab's sprite width so that Release can put it back after Setup has
             // stretched the sprite.
             nBackWidth = m_uiSprite.width;
        }

        public override void Release()
        {
            if (theSingleEffect != null)
            {
                // The two effects are removed with their own resource ids and key flags, and only
                // when each effect object is assigned.
                RemoveUiEffect(91101153, theSingleEffect.transform, ref SingleEffectKey);
            }

            if (theDoublEffect != null)
            {
                RemoveUiEffect(91101152, theDoublEffect.transform, ref DoublEffectKey);
            }
            
            
            base.Release();
            // Restoring the width after the base release means a panel that is set up again starts
            // from the prefab width.
            m_uiSprite.width = nBackWidth;
        }

        public void Setup( E_LineType eType, Vector2 v2Start, Vector2 v2End, Transform trsRoot, int size,int theCorrectValue)
        {
            // 设置
            this.transform.parent = trsRoot;
            // The distance is truncated to an int before scaling. For example, (0,0) to (3,4) with
            // size 100 and correction 10 gives 5 * 100 + 10 = 510, while points about 1.41 apart
            // count as 1.
            m_uiSprite.width = (size) * (int)(Vector3.Distance(v2Start, v2End)) +theCorrectValue;
            v2Start = UiDungeonTools.ConvertToMap(v2Start, size);
            v2End = UiDungeonTools.ConvertToMap(v2End, size);
            // Parent is set before the local position, so the midpoint of the converted endpoints
            // is placed in trsRoot's space.
            this.transform.localPosition = (v2End + v2Start)/2.0f;

            Vector2 v2ForRotation = v2End - v2Start;
            // Turns the sprite's x axis toward the end point, so its width runs along the line and
            // keeps the start-to-end direction.
            this.transform.localRotation = Quaternion.FromToRotation(Vector3.right, v2ForRotation);
            this.transform.localScale = Vector3.one;

            //设置图标
            int nResourceId = 91202361;
            // nResourceId keeps the value it was given before the switch when no case matches,
            // such as E_LineType.None. In that case the two flags keep their previous values.
            switch (eType)
            {
                case E_LineType.TwoWay_Big:
                    nResourceId = 91202366;
                    isTheSingle = false;
                    isNeedShow = true;
                    break;

                case E_LineType.OneWayStart_Big:
                    nResourceId = 91202369;
                    isTheSingle = true;
                    isNeedShow = true;
                    break;

                case E_LineType.OneWayEnd_Big:
                    nResourceId = 91202368;
                    isTheSingle = true;
                    isNeedShow = true;
                    break;

                case E_LineType.OneWayMiddle_Big:
                    nResourceId = 91202367;
                    isTheSingle = true;
                    isNeedShow = true;
                    break;

                case E_LineType.OneWayStartToEnd_Big:
                    nResourceId = 91202370;
                    isTheSingle = true;
                    isNeedShow = true;
                    break;
                case E_LineType.TwoWay_Small:
                    nResourceId = 91202361;
                    isTheSingle = false;
                    isNeedShow = false;
                    break;

                case E_LineType.OneWayStart_Small:
                    nResourceId = 91202363;
                    isTheSingle = true;
                    isNeedShow = false;
                    break;

                case E_LineType.OneWayEnd_Small:
                    nResourceId = 91202364;
                    isTheSingle = true;
                    isNeedShow = false;
                    break;

                case E_LineType.OneWayMiddle_Small:
                    nResourceId = 91202362;
                    isTheSingle = true;
                    isNeedShow = false;
                    break;

                case E_LineType.OneWayStartToEnd_Small:
                    nResourceId = 91202365;
                    isTheSingle = true;
                    isNeedShow = false;
                    break;
            }

            SetIcon(m_uiSprite, nResourceId);
            // Receives the width that was just computed, but the method below only hides both
            // effect objects whatever the size.
            SetTheEffectShow(m_uiSprite.width);
        }

        /// <summary>
        /// Both effect objects are deactivated whenever Setup runs.
        /// </summary>
        private void SetTheEffectShow(float size)
        {
            if (theSingleEffect != null)
            {
                theSingleEffect.SetActive(false);
            }

            if (theDoublEffect != null)
            {
                theDoublEffect.SetActive(false);
            }
        }

        /// <summary>
        /// 具体操作
        /// </summary>
        public override void ShowFinished()
        {
            base.ShowFinished();

            // Setting the width to 0 and then back to its old value gives the width setter a real
            // change each time, so the sprite is refreshed at its current width once showing
            // finishes.
            int nWidth = m_uiSprite.width;
            m_uiSprite.width = 0;
            m_uiSprite.width = nWidth;
        }
    }
}
