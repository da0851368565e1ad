/*
 * Builds and drives an NGUI dungeon map with two layers under one scroll view: a thumbnail layer
 * under small_Root_ts and a detail layer under m_trsRoot. Setup fills the thumbnail layer from the
 * current CDungeonInfo with node icons, solid and dashed route lines, and event effects. Show
 * subscribes to dungeon updates while the dungeon is open and calls Setup, which adds only lines
 * and nodes whose ids are not built yet; Hidden and Release tear them down again. Switching views
 * goes through flags: ChangeToTheDetailShow or ChangeToTheThumbnailShow sets a pending flag,
 * Update fades the outgoing root's widget each frame, and when it reaches the floor alpha the
 * roots are swapped and Foucus moves the scrollbars onto the chosen node. Foucus and
 * SetCurNodeFoucus_Small turn a node's local position into a scrollbar value, using the content
 * bounds and the clip region.
 */
using System.Collections.Generic;
using LiteCommon;
using RENLABEX.Data;
using LiteCommon.Package;
using RENLABEX.Engine;
using UnityEngine;
using RENLABEX.Game;
namespace RENLABEX.Ui
{
    public class UiDungeonMapPanel : NGUIPanelBase
    {
        /// <summary>
        /// Root of the detail layer. Setup hides it and SetTheChangeShowModel shows it when the
        /// detail view is entered; Foucus also parents the two detail corner widgets here.
        /// </summary>
        [Header("大图元素挂点")] public Transform m_trsRoot;

        /// <summary>
        /// Scroll view holding both layers. Its child 0 is measured for detail focusing and child 1
        /// for thumbnail focusing, and its horizontal and vertical scrollbars receive the computed
        /// focus values.
        /// </summary>
        public UIScrollView m_uiScrollViewDungeonNode;

        /// <summary>
        /// Raised with the event data when a node icon asks to open an event task; node icons reach
        /// it through OnOpenEventTask.
        /// </summary>
        public DelegateOnOpenEventTask EventOnOpenEventTask;

        /// <summary>
        /// True once obj_1 and obj_2 exist, so Foucus creates the detail corner widgets only once;
        /// Release destroys them and clears the flag.
        /// </summary>
        public bool isAdd_big = false;
        /// <summary>
        /// True once obj_3 and obj_4 exist under the thumbnail root; cleared by Release together
        /// with destroying them.
        /// </summary>
        public bool isAdd_small = false;
        [Header("小图元素挂点")] public Transform small_Root_ts;

        /// <summary>
        /// Widget on the detail root whose alpha is faded when leaving the detail view; it is
        /// disabled again and set back to alpha 1 when the fade ends.
        /// </summary>
        [SerializeField, Header("大图挂点————wight")] private UIWidget theBig_Root_Wight;
        /// <summary>
        /// Widget on the thumbnail root whose alpha is faded when leaving the thumbnail view; it is
        /// reset the same way as the detail widget.
        /// </summary>
        [SerializeField, Header("小图挂点————wight")] private UIWidget theSmall_Root_Wight;
        /// <summary>
        /// Object carrying the scroll view's drag collider; InitTheClickEvent_ChangeSalce hooks
        /// clicks on it.
        /// </summary>
        [SerializeField, Header("Scrollview拖拽脚本所在位置")] private GameObject theBoxColler;

        /// <summary>
        /// Detail-layer node icons. HaveNode, Foucus and the GotoThePoint methods search it, and
        /// CurIndex_Node indexes into it.
        /// </summary>
        private List<UiDungeonNodePanel> m_ltNodes = new List<UiDungeonNodePanel>();
        /// <summary>
        /// Detail-layer solid lines, one container per line id.
        /// </summary>
        private List<DungeonLineContainer> m_ltLines = new List<DungeonLineContainer>();

        /// <summary>
        /// Dashed thumbnail lines, one container per line index. A dummy link is built only when no
        /// solid thumbnail line with the same index exists.
        /// </summary>
        private List<DungeonDummyLineContainer> m_ltDummyLines_small = new List<DungeonDummyLineContainer>();

        /// <summary>
        /// Map unit size for the thumbnail. It is passed to line and node Setup and to
        /// UiDungeonTools.ConvertToMap, so icons, lines and effects share one scale.
        /// </summary>
        [Header("缩略图单位长度设置")] public int small_unit_Lengh = 55;

        /// <summary>
        /// Map unit size for the detail layer, the counterpart of small_unit_Lengh.
        /// </summary>
        [Header("正常图单位长度设置")] public int big_unit_Lengh = 170;

        /// <summary>
        /// Current view, true for detail. It changes as soon as a switch starts, before the fade
        /// finishes, and SetTheChangeShowModel reads it to decide which root to show at the end.
        /// </summary>
        private bool isInDetailShow = false;

        /// <summary>
        /// Minimum change in the distance between two fingers, in world units from
        /// ScreenToWorldPoint, for CheckTheGesture to switch views.
        /// </summary>
        [SerializeField, Header("手势动作的有效距离")] private float theEffectiveDistance_TheGesture = 150;

        [SerializeField, Header("手势动作操作的有效时间")]
        private float theEffectiveTime_TheGesture = 0.5f; //0.25f 为快速

        /// <summary>
        /// Seconds for the fade from alpha 1 to 0.05 in SetTheChangeShowModel.
        /// </summary>
        [SerializeField, Header("缩略图和大图切换的时间")] private float theChangeTime = 1.2f;

        /// <summary>
        /// Seconds for SetTheScrollBarLerp to carry the scrollbars onto their targets.
        /// </summary>
        [SerializeField, Header("大图定位到具体位置的时间")] private float theChangeTime_foucus = 1.0f;

        [SerializeField, Header("缩略图下点击图标的有效距离差值（点击位置到图标中心点的距离）")]
        private float theClick_Effective_Value = 200f;

        /// <summary>
        /// Thumbnail node icons, from both server nodes and event points. Their order is the index
        /// SetCurNodeFoucus_Small uses.
        /// </summary>
        private List<UiDungeonNodePanel> m_ltNodes_small = new List<UiDungeonNodePanel>();
        /// <summary>
        /// Solid thumbnail lines, one container per line id, checked by HaveLine_Small so that
        /// updates do not build a line twice.
        /// </summary>
        private List<DungeonLineContainer> m_ltLines_small = new List<DungeonLineContainer>();

        /// <summary>
        /// Invisible corner widgets: obj_1 and obj_2 under m_trsRoot, obj_3 and obj_4 under
        /// small_Root_ts. They sit beyond the content so the NGUI bounds include half a view of
        /// margin on each side.
        /// </summary>
        private GameObject obj_1;
        private GameObject obj_2;
        private GameObject obj_3;
        private GameObject obj_4;

        /// <summary>
        /// Id and position of each thumbnail icon, rebuilt after the server nodes are added;
        /// CheckTheFingerTouch_ToBig hit-tests against it.
        /// </summary>
        private List<thePointInfo> theAllNodePoint_Pos_Small = new List<thePointInfo>();
        /// <summary>
        /// Detail counterpart of the list above, read when CheckTheFingerTouch_ToBig is asked to
        /// search the detail layer.
        /// </summary>
        private List<thePointInfo> theAllNodePoint_Pos_Big = new List<thePointInfo>();
        /// <summary>
        /// Effects started by AddEffect. Each record keeps the path to unload and the pooled
        /// transform to return.
        /// </summary>
        private List<ResourceInfo> m_arrEffect = new List<ResourceInfo>();

        /// <summary>
        /// Targets that SetTheScrollBarLerp eases the scrollbars toward.
        /// </summary>
        float CurScrollBar_horizontalvalue = 0;
        float CurScrollBar_verticalvalue = 0;

        private float pressScreenTime = 0.0f;
        private bool isTouchTheScreen = false;
        /// <summary>
        /// Pending view switches. Update runs SetTheChangeShowModel each frame while one is set,
        /// and SetTheChangeShowModel clears it through its ref parameter when the fade ends.
        /// </summary>
        private bool isNeedGotoBig = false;
        private bool isNeedGotoSmall = false;

        /// <summary>
        /// Bounding box of detail positions, widened by InitThePostionInfo; Foucus uses its corners
        /// to place obj_1 and obj_2.
        /// </summary>
        private Vector3 theRightTopPoint_big = new Vector3();
        private Vector3 theLeftBottonPoint_big = new Vector3();
        private Vector3 theCenterPoint_Big = new Vector3();

        /// <summary>
        /// Bounding box of thumbnail icon positions, widened by InitThePostionInfo_Small.
        /// </summary>
        private Vector3 theLeftBottonPoint_small = new Vector3();
        private Vector3 theRightTopPoint_small = new Vector3();

        /// <summary>
        /// Index into m_ltNodes chosen by a tap and handed to Foucus once the fade has ended. It
        /// keeps its old value when a tap hits no point.
        /// </summary>
        int CurIndex_Node;

        /// <summary>
        /// Finger spread in the current frame, and the reference spread that CheckTheGesture
        /// compares it with.
        /// </summary>
        private float CurDistance_Gesture = 0;
        private float LastDistance_Gesture = 0;

        /// <summary>
        /// Seconds accumulated while two or more fingers are down. RevertTheTime sets it to
        /// float.MaxValue, so no gesture fires until a new two-finger touch restarts it at 0.
        /// </summary>
        private float CurGestureCostTime = 0;

        private float theChangeDis = 0;
        /// <summary>
        /// Elapsed fade time, shared by both directions and reset to 0 when a fade completes.
        /// </summary>
        private float theTimeCost = 0;
        /// <summary>
        /// Elapsed time of the scrollbar ease, reset when both bars reach their targets.
        /// </summary>
        private float theTimeCost_Foucus = 0;
        /// <summary>
        /// True until the first point is recorded; after that the bound-point methods only widen
        /// their box.
        /// </summary>
        private bool isFirstSetTheBoundPoint = true;
        private bool isFirstSetTheBoundPoint_small = true;

        [SerializeField, Header("点击时间触发的最大时间")] private float theTime_Click = 0.5f;

        /// <summary>
        /// Cleared when a view switch starts and set again when the fade ends, so it marks whether
        /// a switch is in progress.
        /// </summary>
        private bool isNeedToCheck = true;

        /// <summary>
        /// Latest Moved touch for each of the first two fingers. An entry keeps its older touch on
        /// frames where that finger did not move.
        /// </summary>
        private Touch[] CurMoveFinger = new Touch[2];
        /// <summary>
        /// Makes RecordTheTime restart the gesture timer at 0 on the first frame of a two-finger
        /// touch.
        /// </summary>
        private bool isFirstSet = true;
        private bool isFirstSettingFoucus = true;

        /// <summary>  线段检查   </summary>
        private bool HaveLine(int nLineId)
        {
            // Linear scan that returns true at the first container with this id. Unlike HaveNode,
            // it does not skip null entries.
            for (int i = 0; i < m_ltLines.Count; i++)
            {
                if (m_ltLines[i].IsSameLine(nLineId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>  线段检查   </summary>

        private bool HaveDummyLine_small(int nLineId)
        {
            // Linear scan of the dashed thumbnail lines; InitTheThumbnailShow uses it to avoid
            // building the same dashed link twice.
            for (int i = 0; i < m_ltDummyLines_small.Count; i++)
            {
                if (m_ltDummyLines_small[i].IsSameLine(nLineId))
                {
                    return true;
                }
            }

            return false;
        }

        private void ReleaseDummyLineContainer_small(int nLineId)
        {
            // Releases and removes the first dashed line with this id. The loop index outlives the
            // loop: with no match it equals Count and nothing is removed.
            int i = 0;
            for (i = 0; i < m_ltDummyLines_small.Count; i++)
            {
                if (m_ltDummyLines_small[i].IsSameLine(nLineId))
                {
                    m_ltDummyLines_small[i].ReleaseLine();
                    break;
                }
            }

            if (i < m_ltDummyLines_small.Count)
            {
                m_ltDummyLines_small.RemoveAt(i);
            }
        }

        /// <summary>  结点检查   </summary>
        private bool HaveNode(int nNodeId)
        {
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                // Null entries are skipped, so a missing icon does not stop the search.
                if (m_ltNodes[i] != null && m_ltNodes[i].IsSameNode(nNodeId))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>  释放容器中的每一条线段  </summary>
        private void ReleaseLine()
        {
            // Releases the panels of every line container (detail, thumbnail and dashed), then
            // empties each list so the next Setup rebuilds all lines.
            for (int i = 0; i < m_ltLines.Count; i++)
            {
                m_ltLines[i].ReleaseLine();
            }

            m_ltLines.Clear();

            for (int i = 0; i < m_ltLines_small.Count; i++)
            {
                m_ltLines_small[i].ReleaseLine();
            }

            m_ltLines_small.Clear();


            for (int i = 0; i < m_ltDummyLines_small.Count; i++)
            {
                m_ltDummyLines_small[i].ReleaseLine();
            }

            m_ltDummyLines_small.Clear();
        }


        private void ReleaseNode()
        {
            // Each icon is removed from its UiLogic before Release; entries are used without a
            // null check.
            for (int i = 0; i < m_ltNodes.Count; i++)
            {
                m_ltNodes[i].UiLogic.RemovePanel(m_ltNodes[i].gameObject);
                m_ltNodes[i].Release();
            }

            m_ltNodes.Clear();

            for (int i = 0; i < m_ltNodes_small.Count; i++)
            {
                m_ltNodes_small[i].UiLogic.RemovePanel(m_ltNodes_small[i].gameObject);
                m_ltNodes_small[i].Release();
            }

            m_ltNodes_small.Clear();
        }

        public void Show()
        {
            // Subscribes to dungeon updates only when the dungeon is open, then builds the map.
            // Setup itself returns early when the info or its DungeonData is missing.
            if (CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo != null &&
                CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo.IsOpen)
            {
                // Each call adds one handler and each Hidden removes one.
                CGameMaster.Instance.MoudlePlay.LogicDungeon.EventDungeonUpdate += OnDungeonUpdate;
            }

            Setup(CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo);
        }

        private void OnDungeonUpdate(CDungeonInfo aDungeonInfo)
        {
            // Runs on every pushed update. Because Setup skips ids that already exist, only new
            // lines and nodes are added.
            Setup(aDungeonInfo);
        }

        public void Hidden()
        {
            // Removing the handler does nothing when Show never added it, because the dungeon was
            // closed. Lines and nodes are released in either case.
            if (CGameMaster.Instance.MoudlePlay != null &&
                CGameMaster.Instance.MoudlePlay.LogicDungeon.DungeonInfo != null)
            {
                CGameMaster.Instance.MoudlePlay.LogicDungeon.EventDungeonUpdate -= OnDungeonUpdate;
            }

            ReleaseLine();
            ReleaseNode();
        }

        public void SetTrsRoot(float socle)
        {
            // Scales the detail root uniformly in x and y and keeps z at 1; for example, 0.5
            // halves the detail map.
            m_trsRoot.transform.localScale = new Vector3(socle, socle, 1);
        }

        public void Setup(CDungeonInfo aDungeonInfo)
        {
            // Returns without change when the info is null or its DungeonId has no DungeonData
            // entry. A closed dungeon clears all lines and nodes; an open one adds the missing
            // thumbnail elements and resets the mode to thumbnail.
            DungeonData aDungeon = null;
            if (aDungeonInfo == null)
            {
                return;
            }

            DungeonData.Dict.TryGetValue(aDungeonInfo.DungeonId, out aDungeon);
            if (aDungeon == null)
            {
                return;
            }

            if (!aDungeonInfo.IsOpen)
            {
                ReleaseLine();
                ReleaseNode();
            }
            else
            {
                //初始化小地图
                InitTheThumbnailShow(aDungeon, aDungeonInfo);

                // Set after building because InitTheThumbnailShow ends with the thumbnail root
                // shown and the detail root hidden.
                isInDetailShow = false;
            }
        }

        private void OnOpenEventTask(DungeonEventData aDungeonEventData)
        {
            // Forwards a node icon's request to the subscribers of EventOnOpenEventTask and does
            // nothing when there are none.
            if (EventOnOpenEventTask != null)
            {
                EventOnOpenEventTask(aDungeonEventData);
            }
        }

        ///<summary>---------------------------------------------小地图坐标赋值---------------------------------------------------------<summary>

        private void SetCurNodeFoucus_Small(int index)
        {
            // Scrolls the thumbnail horizontally so the icon at index sits in the middle of the
            // view; with index -1 it only resets the scroll position. It measures scroll child 1
            // and leaves the vertical bar as reset.
            if (m_uiScrollViewDungeonNode != null)
            {
                m_uiScrollViewDungeonNode.ResetPosition();
                if (index == -1)
                {
                    return;
                }

                float x_position = 0.5f;
                // Bounds of the thumbnail content in the scroll view's space.
                Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild((1)));
                if (m_ltNodes_small[index] != null)
                {
                    // 中心点距离计算 = 0.5* (最远距离-可见范围) = 从左到中心的距离（中心点的坐标）
                    // 当前点距离中心距离 =( 当前点的坐标 - 中心点坐标 )
                    // 比例系数 =  当前点距离中心距离 / 最远距离 =(( 当前点的坐标 - 中心点坐标 ) / 最远距离（左最远点到右最远点之间的距离）

                    float widthWithoutClipper =
                        (bounds.max.x - bounds.min.x) -
                        (m_uiScrollViewDungeonNode.panel.finalClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x);//所有点到左边的距离值

                    // Worked example: content from -500 to 500 with clip width 420 and softness 20
                    // gives a view of 400 and a travel of 600. An icon at x = 0 yields (0 - (-500
                    // + 200)) / 600 = 0.5, and one at x = -300 yields 0.
                    x_position = (m_ltNodes_small[index].transform.localPosition.x - //当前点的坐标
                                  (bounds.min.x + (m_uiScrollViewDungeonNode.panel.finalClipRegion.z - //中心点的坐标
                                                   m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f)) /
                                 widthWithoutClipper; //最远距离

                    m_uiScrollViewDungeonNode.horizontalScrollBar.value = x_position;
                }
            }
        }

        //index 表示为完成事件的编号,当事件的编号为-1时，大地图聚焦到自身节点位置
        public void Foucus(int index = -1, bool isTheDetailShow = true)
        {
            // Picks a node index, measures the active layer's content and sets both scrollbars so
            // that node is centred. Without an explicit index it uses the m_ltNodes entry whose
            // WorldId maps to the current world's template id; when several match, the last one
            // wins.
            if (m_uiScrollViewDungeonNode != null)
            {
                int index_tempt = -1;
                WorldDungeonData aWorldDungeonData = null;
                for (int i = 0; i < m_ltNodes.Count; i++)
                {
                    if (m_ltNodes[i].aDungeonNodeInfo != null &&
                        WorldDungeonData.Dict.TryGetValue(m_ltNodes[i].aDungeonNodeInfo.WorldId, out aWorldDungeonData))
                    {
                        // The cast expects the current module to be a CMoudlePlay.
                        if ((CGameMaster.Instance.CurMoudle as CMoudlePlay).World.DatWorldTemplate.iId ==
                            aWorldDungeonData.nWorldId)
                        {
                            index_tempt = i;
                        }
                    }
                }

                // An explicit index applies only to the detail view. In a thumbnail call the index
                // is ignored and the world match stays.
                if (index != -1 && isTheDetailShow)
                {
                    //结束后聚焦到事件挂点
                    index_tempt = index;
                }

                m_uiScrollViewDungeonNode.ResetPosition();
                float x_position = 0.5f;
                // Defaults when no node is chosen: horizontal centre, and for y the value the
                // formula below gives for a node at the content's top edge.
                float y_position = 0.0f;

                List<UiDungeonNodePanel> theList = new List<UiDungeonNodePanel>();
                // The detail view measures m_ltNodes against scroll child 0; the thumbnail view
                // measures m_ltNodes_small against child 1.
                if (isTheDetailShow)
                {
                    theList = m_ltNodes;
                }
                else
                {
                    theList = m_ltNodes_small;
                }

                if (theList.Count > 0)
                {
                    Bounds bounds;
                    if (isTheDetailShow)
                    {
                        bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild((0)));
                        // The detail corner widgets are created once per Release cycle. Each sits
                        // half a view beyond the tracked detail box, so after remeasuring, the
                        // scroll view can bring even the outermost node to the centre.
                        if (!isAdd_big)
                        {
                            isAdd_big = true;
                            obj_1 = new GameObject();
                            obj_1.transform.parent = m_trsRoot;
                            obj_1.transform.localScale = Vector3.one;
                            obj_1.AddComponent<UIWidget>();
                            // For example, with a base clip width of 420 and softness 20, the
                            // left-bottom widget sits 200 to the left of theLeftBottonPoint_big.
                            Vector3 vect = new Vector3(
                                theLeftBottonPoint_big.x -
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.z -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f,
                                theLeftBottonPoint_big.y -
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.w -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.y) * 0.5f, 0);
                            obj_1.transform.localPosition = vect;

                            obj_2 = new GameObject();
                            obj_2.transform.parent = m_trsRoot;
                            obj_2.transform.localScale = Vector3.one;
                            obj_2.AddComponent<UIWidget>();
                            Vector3 vect1 = new Vector3(
                                theRightTopPoint_big.x +
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.z -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f,
                                theRightTopPoint_big.y +
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.w -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.y) * 0.5f, 0);
                            obj_2.transform.localPosition = vect1;
                        }

                        // Measured again so that newly created corner widgets are part of the
                        // bounds used below.
                        bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild((0)));
                    }
                    else
                    {
                        bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild((1)));
                        // Thumbnail corners are placed from the measured content bounds rather
                        // than a tracked box, again half a view beyond each side.
                        if (!isAdd_small)
                        {
                            isAdd_small = true;
                            obj_3 = new GameObject();
                            obj_3.transform.parent = small_Root_ts;
                            obj_3.transform.localScale = Vector3.one;
                            obj_3.AddComponent<UIWidget>();
                            Vector3 vect = new Vector3(
                                bounds.min.x -
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.z -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f,
                                bounds.min.y -
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.w -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.y) * 0.5f, 0);
                            obj_3.transform.localPosition = vect;

                            obj_4 = new GameObject();
                            obj_4.transform.parent = small_Root_ts;
                            obj_4.transform.localScale = Vector3.one;
                            obj_4.AddComponent<UIWidget>();
                            Vector3 vect1 = new Vector3(
                                bounds.max.x +
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.z -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f,
                                bounds.max.y +
                                (m_uiScrollViewDungeonNode.panel.baseClipRegion.w -
                                 m_uiScrollViewDungeonNode.panel.clipSoftness.y) * 0.5f, 0);
                            obj_4.transform.localPosition = vect1;
                        }

                        // Remeasured for the same reason as in the detail branch.
                        bounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild((1)));
                    }

                    // Runs only when a node was chosen; otherwise the defaults stay.
                    if (index_tempt >= 0 && theList[index_tempt] != null)
                    {
                        //rect.xMin计算的是显示区域的X轴，rect.xMax-rect.xMin计算的是X轴的总长,作为比较,总比较距离 = 总长-显示区域
                        float widthWithoutClipper =
                            (bounds.max.x - bounds.min.x) -
                            (m_uiScrollViewDungeonNode.panel.finalClipRegion.z -
                             m_uiScrollViewDungeonNode.panel.clipSoftness
                                .x);
                        x_position = (theList[index_tempt].transform.localPosition.x - //当前挂点的坐标
                                      ((bounds.min.x +
                                        (m_uiScrollViewDungeonNode.panel.finalClipRegion.z - //中心点的坐标
                                         m_uiScrollViewDungeonNode.panel.clipSoftness.x) * 0.5f))) /
                                     widthWithoutClipper;
                        float heightWithoutClipper =
                            (bounds.max.y - bounds.min.y) -
                            (m_uiScrollViewDungeonNode.panel.finalClipRegion.w -
                             m_uiScrollViewDungeonNode.panel.clipSoftness.y);
                        // Vertical uses the distance down from the top. With content y from -300
                        // to 300 and a view height of 200, the travel is 400: a node at y = 200
                        // yields (300 - (100 + 200)) / 400 = 0, and one at y = -200 yields 1.
                        y_position = (bounds.max.y - //上点的坐标
                                      ((m_uiScrollViewDungeonNode.panel.finalClipRegion.w -
                                        m_uiScrollViewDungeonNode.panel.clipSoftness.y) * 0.5f + //中心点的坐标
                                       theList[index_tempt].transform.localPosition.y)) / heightWithoutClipper;
                        //当前挂点的坐标
                    }
                }

                // In the thumbnail with no node found, both bars are centred instead of using the
                // defaults.
                if (!isTheDetailShow && index_tempt == -1)
                {
                    m_uiScrollViewDungeonNode.horizontalScrollBar.value = 0.5f;
                    m_uiScrollViewDungeonNode.verticalScrollBar.value = 0.5f;
                    return;
                }

                // In the detail view with no chosen node, this applies the defaults 0.5 and 0.
                m_uiScrollViewDungeonNode.horizontalScrollBar.value = x_position;
                m_uiScrollViewDungeonNode.verticalScrollBar.value = y_position;
            }
        }

        ///<summary>---------------------------------------------小地图坐标赋值---------------------------------------------------------<summary>


        // 公用函数,外部调用接口通
        public override void Init()
        {
            base.Init();
        }

        public override void Release()
        {
            // Returns every loaded effect to the pool and unloads its resource, then destroys the
            // corner widgets and clears their flags so Foucus builds new ones. Finally it runs
            // Hidden to drop the event handler, lines and nodes.
            base.Release();
            if (m_arrEffect != null)
            {
                for (int i = 0; i < m_arrEffect.Count; i++)
                {
                    if (m_arrEffect[i] != null)
                    {
                        ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect,
                            m_arrEffect[i].trsRoot);
                        ResourceManager.Instance.ReleaseResource(m_arrEffect[i].strPath);
                    }
                }

                m_arrEffect.Clear();
            }

            if (isAdd_big)
            {
                isAdd_big = false;
                if (obj_1 != null)
                {
                    Destroy(obj_1);
                }

                if (obj_2 != null)
                {
                    Destroy(obj_2);
                }
            }

            if (isAdd_small)
            {
                isAdd_small = false;
                if (obj_3 != null)
                {
                    Destroy(obj_3);
                }

                if (obj_4 != null)
                {
                    Destroy(obj_4);
                }
            }

            Hidden();
        }


        ///<summary>---------------------------------------------初始化小地图展示---------------------------------------------------------<summary>

        public void InitTheThumbnailShow(DungeonData aDungeon, CDungeonInfo aDungeonInfo)
        {
            // Adds to the thumbnail whatever the current info holds that is not built yet: solid
            // lines, dashed links, node icons, and event icons with effects. Effects are the only
            // elements rebuilt in full on each call. The method ends by showing the thumbnail root
            // and hiding the detail root.
            if (theBig_Root_Wight != null)
                theBig_Root_Wight.enabled = false;

            // Lines are built with isBigShow false, so their segments use the small line types and
            // length 8.
            List<int> lines = aDungeonInfo.Lines;
            if (lines != null)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    if (HaveLine_Small(lines[i]) == false)
                    {
                        //线段加入小图根目录
                        DungeonLineContainer container =
                            DungeonLineContainer.MakeLine(UiLogic, lines[i], aDungeon, small_Root_ts, small_unit_Lengh,
                                false);
                        if (container != null)
                        {
                            m_ltLines_small.Add(container);
                        }
                    }
                }
            }


            List<CDungeonDummyLineInfo> dummyLines = aDungeonInfo.DummyLinks;
            if (dummyLines != null)
            {
                for (int i = 0; i < dummyLines.Count; i++)
                {
                    // A solid line takes precedence: a dummy link whose index already has a solid
                    // thumbnail line is skipped.
                    if (HaveLine_Small(dummyLines[i].LineIndex))
                    {
                        continue;
                    }

                    if (HaveDummyLine_small(dummyLines[i].LineIndex) == false)
                    {
                        //虚线加入小图根目录
                        DungeonDummyLineContainer container =
                            DungeonDummyLineContainer.MakeLine(UiLogic, dummyLines[i], aDungeon, small_Root_ts,
                                small_unit_Lengh, false);
                        if (container != null)
                        {
                            m_ltDummyLines_small.Add(container);
                        }
                    }
                }
            }

            //先把资源回收了
            if (m_arrEffect != null)
            {
                for (int i = 0; i < m_arrEffect.Count; i++)
                {
                    if (m_arrEffect[i] != null)
                    {
                        ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.Effect,
                            m_arrEffect[i].trsRoot);
                        ResourceManager.Instance.ReleaseResource(m_arrEffect[i].strPath);
                    }
                }

                m_arrEffect.Clear();
            }
            //遍历服务器推送过来的结点信息
            List<CDungeonNodeInfo> nodes = aDungeonInfo.Nodes;
            if (nodes != null)
            {
                // Index in m_ltNodes_small of the icon for the player's own node; -1 until found.
                int index = -1;
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Only new node ids get an icon; existing icons stay as built.
                    if (HaveNode_Small(nodes[i].Id) == false)
                    {
                        //找到对应的结点图标
                        GameObject obj =
                            UiLogic.AddPanelWithPathAndLoacalData(
                                "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_SignLittleModel.prefab",
                                small_Root_ts);
                        if (obj == null)
                        {
                            // A failed prefab load ends the whole method, so later nodes, the
                            // event icons and the root switch are skipped for this call.
                            return;
                        }

                        //热心点图标上面有结点的脚本，初始化结点图标信息，赋值结点信息
                        UiDungeonNodePanel oMonsterPanel = obj.GetComponent(typeof(UiDungeonNodePanel)) as UiDungeonNodePanel;
                        if (oMonsterPanel == null)
                        {
                            // An icon without UiDungeonNodePanel is skipped and not tracked.
                            continue;
                        }

                        oMonsterPanel.UiLogic = this.UiLogic;
                        oMonsterPanel.EventOnOpenEventTask = OnOpenEventTask;
                        oMonsterPanel.Setup(aDungeon, nodes[i], small_Root_ts, small_unit_Lengh, true, OnClickThePic, false);

                        if (oMonsterPanel.IsSelfInNode)
                        {
                            //记录个人所在结点
                            index = m_ltNodes_small.Count;
                        }

                        InitThePostionInfo_Small(oMonsterPanel.Self_LocalPos);
                        m_ltNodes_small.Add(oMonsterPanel);
                    }
                }

                // When no new icon holds the player, all icons are scanned and the last match
                // wins.
                if (index == -1)
                {
                    for (int i = 0; i < m_ltNodes_small.Count; i++)
                    {
                        if (m_ltNodes_small[i] != null && m_ltNodes_small[i].IsSelfInNode)
                        {
                            index = i;
                        }
                    }
                }

                //_2017年6月9日:小地图修改
                SetCurNodeFoucus_Small(index);
                // The hit-test list is rebuilt here, before the event icons below are added, so
                // icons created by this call's event loop are included only on a later call.
                theAllNodePoint_Pos_Small.Clear();
                for (int i = 0; i < m_ltNodes_small.Count; i++)
                {
                    thePointInfo oPointInfo = new thePointInfo();
                    oPointInfo.thePoint_ID = m_ltNodes_small[i].Self_ID;
                    oPointInfo.thePoint_Pos = m_ltNodes_small[i].Self_LocalPos;
                    theAllNodePoint_Pos_Small.Add(oPointInfo);
                }
            }

            //_2017年12月8日，新增需求，将事件点统一放在地图上面显示
            List<CDungeonEvent> DungeonEvent = aDungeonInfo.m_arrDungeonEvent;
            DungeonNode[] thePoint_Pos = aDungeonInfo.aDungeonData.point;
            // For each event, every dungeon point with the event's NodeID gets an icon if it has
            // none, plus one effect. The effect is added even when an icon for that point already
            // exists.
            for (int i = 0; i < DungeonEvent.Count; i++)
            {
                for (int j = 0; j < thePoint_Pos.Length; j++)
                {
                    if (DungeonEvent[i].NodeID == thePoint_Pos[j].Id) //如果我们当前身所在的挂点Id与事件挂点的一致，则去找挂点，找到的话复制为我们所需要的片段
                    {
                        if (HaveNode_Small(thePoint_Pos[j].Id) == false) //查找是否有相同的点，主要防止个人位置与服务器地图上面的位置获取当前副本进度一样
                        {
                            //找到对应的结点图标
                            GameObject obj =
                                UiLogic.AddPanelWithPathAndLoacalData(
                                    "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_SignLittleModel.prefab",
                                    small_Root_ts);
                            if (obj == null)
                            {
                                return;
                            }

                            //热心点图标上面有结点的脚本，初始化结点图标信息，赋值结点信息
                            UiDungeonNodePanel oMonsterPanel =
                                obj.GetComponent(typeof(UiDungeonNodePanel)) as UiDungeonNodePanel;
                            if (oMonsterPanel == null)
                            {
                                continue;
                            }

                            oMonsterPanel.UiLogic = this.UiLogic;
                            oMonsterPanel.EventOnOpenEventTask = OnOpenEventTask;
                            // Event-only points have no server node info, so one is built from the
                            // point's id and world with this event attached.
                            CDungeonNodeInfo nodeinfo =
                                new CDungeonNodeInfo();
                            nodeinfo.Id = thePoint_Pos[j].Id;
                            nodeinfo.WorldId = thePoint_Pos[j].world;
                            nodeinfo.AddEvent(DungeonEvent[i]);
                            oMonsterPanel.Setup(aDungeon, nodeinfo, small_Root_ts, small_unit_Lengh, true,
                                OnClickThePic, true);
                            InitThePostionInfo_Small(oMonsterPanel.Self_LocalPos);
                            m_ltNodes_small.Add(oMonsterPanel);
                        }

                        // Converts the point's map position with the thumbnail unit size so the
                        // effect lines up with its icon.
                        Vector2 vLocalPosParticle_Monster = UiDungeonTools.ConvertToMap(thePoint_Pos[j].Pos, small_unit_Lengh);
                        AddEffect(vLocalPosParticle_Monster, DungeonEvent[i].NodeID);
                    }
                }
            }

            //区分缩略图和大图
            if (m_trsRoot != null)
            {
                m_trsRoot.gameObject.SetActive(false);
            }

            if (small_Root_ts != null)
            {
                small_Root_ts.gameObject.SetActive(true);
            }
        }

        private void AddEffect(Vector3 Postion, int nodeID)
        {
            // Does nothing unless the fixed source entry exists and the thumbnail root is set. The
            // record enters m_arrEffect before loading starts, so the callback can find it even if
            // the load completes during LoadResource.
            if (SourceData.Dict.ContainsKey(91100936) && small_Root_ts != null)
            {
                SourceData data = SourceData.Dict[91100936];
                ResourceInfo info = new ResourceInfo();
                info.nodeID = nodeID;
                info.strPath = data.SourcePath;
                ResourceManager.DelegateResourceLoaded delegateResourceLoaded =
                    delegate(string strResourcePath, Object objResource)
                    {
                        // The callback finds its own record, so several effects on one node each
                        // get a transform. A record that was
                        // released before loading finished is no longer in the list and is
                        // skipped.
                        ResourceInfo temptInfo = m_arrEffect.Find(p => p == info);
                        // The trsRoot check keeps a second callback for the same record from
                        // taking another pooled object.
                        if (objResource != null && temptInfo != null && temptInfo.trsRoot == null)
                        {
                            temptInfo.trsRoot = ResourceManager.Instance.GetPooled(strResourcePath,
                                ResourceManager.E_ResourceTag.Effect, Vector3.zero, Quaternion.identity);
                            temptInfo.trsRoot.parent = small_Root_ts.transform;
                            temptInfo.trsRoot.localPosition = Postion;
                            temptInfo.trsRoot.localScale = Vector3.one;
                            // Toggling active off and on makes the components of a reused pooled
                            // object run their disable and enable handling again.
                            temptInfo.trsRoot.gameObject.SetActive(false);
                            temptInfo.trsRoot.gameObject.SetActive(true);
                        }
                    };
                m_arrEffect.Add(info);
                ResourceManager.Instance.LoadResource(data.SourcePath, ResourceManager.E_ResourcePersistType.Temporary,
                    delegateResourceLoaded);
            }
        }

        /// <summary>  线段检查   </summary>
        private bool HaveLine_Small(int nLineId)
        {
            // Finds solid thumbnail lines by id. The dashed-link pass also uses it, so a solid
            // line suppresses its dashed version.
            for (int i = 0; i < m_ltLines_small.Count; i++)
            {
                if (m_ltLines_small[i].IsSameLine(nLineId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>  结点检查   </summary>
        private bool HaveNode_Small(int nNodeId)
        {
            for (int i = 0; i < m_ltNodes_small.Count; i++)
            {
                // Matches both server-node icons and event-point icons, so one point never gets
                // two icons.
                if (m_ltNodes_small[i] != null && m_ltNodes_small[i].IsSameNode(nNodeId))
                {
                    return true;
                }
            }

            return false;
        }

        ///<summary>---------------------------------------------初始化小地图展示---------------------------------------------------------<summary>


        ///###############20171012 坐标点赋值，为了从缩略地图跳转到大地图能够等比例赋值
        private void InitThePostionInfo(Vector3 thePos)
        {
            // Grows the detail bounding box to include thePos; the first call sets both corners to
            // it. Example: points (0,0), (100,-50) and (-20,80) give left-bottom (-20,-50) and
            // right-top (100,80).
            if (isFirstSetTheBoundPoint)
            {
                theRightTopPoint_big = thePos;
                theLeftBottonPoint_big = thePos;
                isFirstSetTheBoundPoint = false;
            }
            else
            {
                if (thePos.x > theRightTopPoint_big.x)
                {
                    theRightTopPoint_big.x = thePos.x;
                }

                if (thePos.x < theLeftBottonPoint_big.x)
                {
                    theLeftBottonPoint_big.x = thePos.x;
                }

                if (thePos.y > theRightTopPoint_big.y)
                {
                    theRightTopPoint_big.y = thePos.y;
                }

                if (thePos.y < theLeftBottonPoint_big.y)
                {
                    theLeftBottonPoint_big.y = thePos.y;
                }
            }
        }

        private void InitThePostionInfo_Small(Vector3 thePos)
        {
            // Same for the thumbnail box, called for each thumbnail icon as it is created.
            if (isFirstSetTheBoundPoint_small)
            {
                theRightTopPoint_small = thePos;
                theLeftBottonPoint_small = thePos;
                isFirstSetTheBoundPoint_small = false;
            }
            else
            {
                if (thePos.x > theRightTopPoint_small.x)
                {
                    theRightTopPoint_small.x = thePos.x;
                }

                if (thePos.x < theLeftBottonPoint_small.x)
                {
                    theLeftBottonPoint_small.x = thePos.x;
                }

                if (thePos.y > theRightTopPoint_small.y)
                {
                    theRightTopPoint_small.y = thePos.y;
                }

                if (thePos.y < theLeftBottonPoint_small.y)
                {
                    theLeftBottonPoint_small.y = thePos.y;
                }
            }
        }

        private void InitTheClickEvent_ChangeSalce()
        {
            if (theBoxColler != null)
            {
                // Assigns rather than adds, so it replaces any existing onClick on the collider
                // object.
                UIEventListener.Get(theBoxColler).onClick = OnClickThePic;
            }
        }

        //点击图标对大小地图进行切换
        private void OnClickThePic(GameObject obj)
        {
        }

        private void Update()
        {
            // Nothing advances while NGUI has no current camera, so the fade timer pauses too.
            if (UICamera.currentCamera == null)
            {
                return;
            }

            // Entering the detail view fades out the thumbnail root; entering the thumbnail view
            // fades out the detail root.
            if (isNeedGotoBig && small_Root_ts != null)
            {
                SetTheChangeShowModel(small_Root_ts.gameObject, ref isNeedGotoBig);
            }

            if (isNeedGotoSmall && m_trsRoot != null)
            {
                SetTheChangeShowModel(m_trsRoot.gameObject, ref isNeedGotoSmall);
            }
        }


        //转换成缩略图
        public void ChangeToTheThumbnailShow()
        {
            // Acts only in the detail view. The detail root is made active so its fade can run,
            // and the thumbnail root stays hidden until the fade ends.
            if (isInDetailShow)
            {
                isNeedToCheck = false;
                if (m_trsRoot != null)
                {
                    m_trsRoot.gameObject.SetActive(true);
                }

                if (small_Root_ts != null)
                {
                    small_Root_ts.gameObject.SetActive(false);
                }

                isInDetailShow = false;
                if (m_trsRoot != null)
                {
                    isNeedGotoSmall = true;
                }
            }
        }

        //转换成大图
        public void ChangeToTheDetailShow()
        {
            // Acts only in the thumbnail view. The thumbnail root stays shown while it fades, and
            // SetTheChangeShowModel swaps the roots afterwards.
            if (!isInDetailShow)
            {
                isNeedToCheck = false;
                isInDetailShow = true;
                if (m_trsRoot != null)
                {
                    isNeedGotoBig = true;
                }
            }
        }

        //点击查看是否有附近的点
        private void CheckTheFingerTouch_ToBig(Vector3 _LocalPos, float _value, bool isToBig = true)
        {
            // Finds the nearest recorded point within _value of _LocalPos and switches views
            // around it. isToBig picks the thumbnail list and false picks the detail list, while
            // the direction of the switch follows isInDetailShow. A miss still switches and leaves
            // CurIndex_Node as it was.
            List<thePointInfo> _lastPoint = new List<thePointInfo>();
            List<thePointInfo> _theAllNodePoint_Pos = new List<thePointInfo>();
            if (isToBig)
            {
                _theAllNodePoint_Pos = theAllNodePoint_Pos_Small;
            }
            else
            {
                _theAllNodePoint_Pos = theAllNodePoint_Pos_Big;
            }

            //---------------------------------查询对应能查到的成员------------------------------
            for (int i = 0; i < _theAllNodePoint_Pos.Count; i++)
            {
                //如果当前点位是落在我们搜索范围之内的
                if ((Mathf.Pow((_theAllNodePoint_Pos[i].thePoint_Pos.x - _LocalPos.x), 2) +
                     Mathf.Pow((_theAllNodePoint_Pos[i].thePoint_Pos.y - _LocalPos.y), 2)) <= Mathf.Pow(_value, 2))
                {
                    // The radius test compares squared distances and includes the edge: with
                    // _value 200, a point at offset (120, 160) gives 14400 + 25600 = 40000 and is
                    // kept.
                    _lastPoint.Add(_theAllNodePoint_Pos[i]);
                }
            }

            thePointInfo resultPoint = null;
            //---------------------------------找出距离最近的成员------------------------------
            if (_lastPoint.Count > 0)
            {
                // Only a strictly smaller distance replaces the best, so among equal distances the
                // earlier point wins.
                float currentSelfMatch = float.MaxValue;
                for (int i = 0; i < _lastPoint.Count; i++)
                {
                    if ((_LocalPos - _lastPoint[i].thePoint_Pos).magnitude < currentSelfMatch)
                    {
                        resultPoint = _lastPoint[i];
                        currentSelfMatch = (_LocalPos - _lastPoint[i].thePoint_Pos).magnitude;
                    }
                }
            }

            if (!isInDetailShow)
            {
                GotoThePointDetialShow(resultPoint);
            }
            else
            {
                GotoThePointThumbnailShow(resultPoint);
            }
        }

        private void GotoThePointDetialShow(thePointInfo _PointInfo)
        {
            //获取点位ID
            if (_PointInfo != null)
            {
                for (int i = 0; i < m_ltNodes.Count; i++)
                {
                    if (m_ltNodes[i].Self_ID == _PointInfo.thePoint_ID)
                    {
                        CurIndex_Node = i;
                        break;
                    }
                }
            }

            ChangeToTheDetailShow();
        }

        private void GotoThePointThumbnailShow(thePointInfo _PointInfo)
        {
            // Same lookup in m_ltNodes before switching to the thumbnail; Foucus then receives
            // that index with isTheDetailShow false.
            if (_PointInfo != null)
            {
                for (int i = 0; i < m_ltNodes.Count; i++)
                {
                    if (m_ltNodes[i].Self_ID == _PointInfo.thePoint_ID)
                    {
                        CurIndex_Node = i;
                        break;
                    }
                }
            }

            ChangeToTheThumbnailShow();
        }

        //手势检测，检测两个触碰点的位移差和当前触碰时间来触发转换
        private void CheckTheGesture()
        {
            // With two or more touches it measures the world-space distance between the first two
            // fingers. Within theEffectiveTime_TheGesture, a spread larger than
            // theEffectiveDistance_TheGesture opens the detail view and a pinch of that size opens
            // the thumbnail; fewer touches stop the timer.
            if (Input.touches == null)
            {
                return;
            }

            if (Input.touches.Length >= 2)
            {
                RecordTheTime();

                for (int i = 0; i < Input.touches.Length; i++)
                {
                    if (Input.touches[i].phase == TouchPhase.Moved)
                    {
                        // Only Moved touches are stored, so a resting finger keeps its last stored
                        // position.
                        CurMoveFinger[i] = Input.touches[i];
                    }

                    // Only the first two touches are read.
                    if (i == 1)
                    {
                        break;
                    }
                }

                Vector3 _Position_First = UICamera.currentCamera.ScreenToWorldPoint(CurMoveFinger[0].position);
                Vector3 _Position_Second = UICamera.currentCamera.ScreenToWorldPoint(CurMoveFinger[1].position);
                CurDistance_Gesture = Mathf.Abs((_Position_First - _Position_Second).magnitude);

                // The reference is taken from the current spread only while it is 0; after that,
                // each frame compares against it.
                if (LastDistance_Gesture == 0)
                {
                    LastDistance_Gesture = CurDistance_Gesture;
                }
                else if (CurGestureCostTime <= theEffectiveTime_TheGesture)
                {
                    // Example: a reference of 300 and a current spread of 480 give 180, above the
                    // default 150, so the detail view opens; going from 300 to 120 would open the
                    // thumbnail.
                    theChangeDis = Mathf.Abs(CurDistance_Gesture - LastDistance_Gesture);
                    if (CurDistance_Gesture >= LastDistance_Gesture)
                    {
                        if (theChangeDis > theEffectiveDistance_TheGesture)
                        {
                            ChangeToTheDetailShow();
                        }
                    }
                    else
                    {
                        if (theChangeDis > theEffectiveDistance_TheGesture)
                        {
                            ChangeToTheThumbnailShow();
                        }
                    }
                }
            }
            else
            {
                RevertTheTime();
            }
        }

        private void RecordTheTime()
        {
            // Adds this frame's delta to the gesture timer, starting from 0 on the first frame
            // after RevertTheTime.
            if (isFirstSet)
            {
                isFirstSet = false;
                CurGestureCostTime = 0;
            }

            CurGestureCostTime += Time.deltaTime;
        }

        private void RevertTheTime()
        {
            isFirstSet = true;
            // float.MaxValue exceeds any effective time, so the gesture window stays closed until
            // RecordTheTime restarts it.
            CurGestureCostTime = float.MaxValue;
        }

        private void SetTheChangeShowModel(GameObject changeObj, ref bool isCanStop)
        {
            // Fades the widget of changeObj from alpha 1 toward 0.05 over theChangeTime. When it
            // reaches 0.05, both widgets are restored, the caller's flag is cleared, the root for
            // the current mode is shown and the stored node is focused.
            if (changeObj == null)
            {
                return;
            }

            theTimeCost += Time.deltaTime;

            if (changeObj == m_trsRoot.gameObject)
            {
                if (theBig_Root_Wight != null)
                {
                    theBig_Root_Wight.enabled = true;
                    // Mathf.Lerp clamps its factor to 0..1. With theChangeTime 1.2, after 0.6 s
                    // the alpha is 1 + (0.05 - 1) * 0.5 = 0.525, and it reaches 0.05 at 1.2 s.
                    theBig_Root_Wight.alpha = Mathf.Lerp(1.0f, 0.05f, theTimeCost / theChangeTime);
                }
            }
            else if (changeObj == small_Root_ts.gameObject)
            {
                if (theSmall_Root_Wight != null)
                {
                    theSmall_Root_Wight.enabled = true;
                    theSmall_Root_Wight.alpha = Mathf.Lerp(1.0f, 0.05f, theTimeCost / theChangeTime);
                }
            }


            // After a completed fade both widgets are back at alpha 1, so the widget being faded
            // is the one that ends the next transition.
            if (theBig_Root_Wight.alpha <= 0.05f || theSmall_Root_Wight.alpha <= 0.05f)
            {
                // Both widgets return to alpha 1 and disabled, so the next fade starts from full
                // opacity.
                theTimeCost = 0;
                isCanStop = false;
                isNeedToCheck = true;
                if (theBig_Root_Wight != null)
                {
                    theBig_Root_Wight.alpha = 1.0f;
                    theBig_Root_Wight.enabled = false;
                }

                if (theSmall_Root_Wight != null)
                {
                    theSmall_Root_Wight.alpha = 1.0f;
                    theSmall_Root_Wight.enabled = false;
                }
                
                // isInDetailShow was set when the switch began, so it names the view being
                // entered.
                if (isInDetailShow)
                {
                    if (m_trsRoot != null)
                    {
                        m_trsRoot.gameObject.SetActive(true);
                    }

                    if (small_Root_ts != null)
                    {
                        small_Root_ts.gameObject.SetActive(false);
                    }

                    Foucus(CurIndex_Node);
                }
                else
                {
                    if (m_trsRoot != null)
                    {
                        m_trsRoot.gameObject.SetActive(false);
                    }

                    if (small_Root_ts != null)
                    {
                        small_Root_ts.gameObject.SetActive(true);
                    }

                    if (m_uiScrollViewDungeonNode != null)
                    {
                        // The scroll position is reset before focusing the thumbnail.
                        m_uiScrollViewDungeonNode.ResetPosition();
                    }

                    // With isTheDetailShow false, Foucus ignores CurIndex_Node and uses the world
                    // match, or centres both bars.
                    Foucus(CurIndex_Node, false);
                }
            }
        }

        private void SetTheScrollBarLerp(ref bool isNeedContinue)
        {
            // Eases both scrollbars toward CurScrollBar_horizontalvalue and
            // CurScrollBar_verticalvalue. Each frame lerps from the current value with a growing
            // factor, so the motion speeds up and the bars land on the targets once the factor
            // reaches 1 after theChangeTime_foucus seconds.
            theTimeCost_Foucus += Time.deltaTime;
            if (m_uiScrollViewDungeonNode != null)
            {
                if (m_uiScrollViewDungeonNode.verticalScrollBar != null &&
                    m_uiScrollViewDungeonNode.horizontalScrollBar != null)
                {
                    m_uiScrollViewDungeonNode.horizontalScrollBar.value = Mathf.Lerp(
                        m_uiScrollViewDungeonNode.horizontalScrollBar.value, CurScrollBar_horizontalvalue,
                        theTimeCost_Foucus / theChangeTime_foucus);

                    m_uiScrollViewDungeonNode.verticalScrollBar.value = Mathf.Lerp(
                        m_uiScrollViewDungeonNode.verticalScrollBar.value, CurScrollBar_verticalvalue,
                        theTimeCost_Foucus / theChangeTime_foucus);
                }

                // Equality is reached because Lerp returns the target once its factor is clamped
                // to 1; then the caller's flag and the timer are reset.
                if (m_uiScrollViewDungeonNode.horizontalScrollBar.value == CurScrollBar_horizontalvalue &&
                    m_uiScrollViewDungeonNode.verticalScrollBar.value == CurScrollBar_verticalvalue)
                {
                    isNeedContinue = false;
                    theTimeCost_Foucus = 0;
                }
            }
        }


        //线路结构
        private class DungeonLineContainer
        {
            /// <summary>
            /// Owns the segment panels drawn for one solid line id and releases them together.
            /// </summary>
            private int m_nLineId = 0;

            public DungeonLineContainer(int nLineId)
            {
                m_nLineId = nLineId;
            }

            public bool IsSameLine(int nLineId)
            {
                return m_nLineId == nLineId;
            }

            /// <summary>
            /// Filled only by MakeLine.
            /// </summary>
            private List<UiDungeonLinePanel> ltLines = new List<UiDungeonLinePanel>();

            public void ReleaseLine()
            {
                // Null entries are skipped. Each live segment is removed from its UiLogic and
                // released, and then the list is emptied.
                for (int i = 0; i < ltLines.Count; i++)
                {
                    if (ltLines[i] != null)
                    {
                        ltLines[i].UiLogic.RemovePanel(ltLines[i].gameObject);
                        ltLines[i].Release();
                    }
                }

                ltLines.Clear();
            }

            /// <summary>
            /// Scratch buffer shared by every MakeLine call; it is cleared at the start of each
            /// call and holds valid points only during that call.
            /// </summary>
            static List<Vector2> ltVev2s = new List<Vector2>();

            /// <summary> 构造一条线 </summary>
            public static DungeonLineContainer MakeLine(BomberUiLogicBase aLogic, int nLineId,
                DungeonData aDungeonData, Transform trsRoot, int size, bool isBigShow = false)
            {
                // Builds the line's polyline as the start node, the road's waypoints in order,
                // then the end node, and creates one segment panel per consecutive pair, so N
                // points make N - 1 segments. Returns null if a segment prefab or its component
                // cannot be made.
                ltVev2s.Clear();
                DungeonLineContainer aLine = new DungeonLineContainer(nLineId);
                // 构建线段数据
                DungeonLineData dng_road = aDungeonData.road;
                // With no road data the point list stays empty, the loop does not run and an empty
                // container is returned.
                if (dng_road != null)
                {
                    // nLineId indexes road.line directly, so it must lie within that array.
                    DungeonNode startNode = aDungeonData.GetNodeById(dng_road.line[nLineId].StartNode);
                    ltVev2s.Add(startNode.Pos);
                    if (dng_road.line[nLineId].Road != null)
                    {
                        for (int r = 0; r < dng_road.line[nLineId].Road.Length; r++)
                        {
                            ltVev2s.Add(dng_road.line[nLineId].Road[r]);
                        }
                    }

                    startNode = aDungeonData.GetNodeById(dng_road.line[nLineId].EndNode);
                    ltVev2s.Add(startNode.Pos);
                }

                for (int k = 0; k < ltVev2s.Count - 1; k++)
                {
                    GameObject obj =
                        aLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_Big_xian_0.prefab",
                            trsRoot);
                    if (obj == null)
                    {
                        return null;
                    }


                    UiDungeonLinePanel uiSign = obj.GetComponent(typeof(UiDungeonLinePanel)) as UiDungeonLinePanel;
                    if (uiSign == null)
                    {
                        return null;
                    }

                    UiDungeonLinePanel.E_LineType _LineType = UiDungeonLinePanel.E_LineType.None;

                    if (isBigShow)
                    {
                        if (dng_road.line[nLineId].Type == E_DungeonLineType.OneWay)
                        {
                            // A one-way line's pieces depend on their position. With 4 points, k =
                            // 0 is the start piece, k = 1 a middle piece and k = 2 (Count - 2) the
                            // end piece; 2 points make a single start-to-end piece.
                            if (ltVev2s.Count == 2)
                            {
                                _LineType = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Big;
                            }
                            else if (ltVev2s.Count > 2)
                            {
                                if (k == 0)
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayStart_Big;
                                }
                                else if (k == ltVev2s.Count - 2)
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayEnd_Big;
                                }
                                else
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayMiddle_Big;
                                }
                            }
                            else
                            {
                                BLog.E("我可能画了条假线");
                                continue;
                            }
                        }
                        else if (dng_road.line[nLineId].Type == E_DungeonLineType.doubleWay)
                        {
                            // Every segment of a two-way line uses the same type.
                            _LineType = UiDungeonLinePanel.E_LineType.TwoWay_Big;
                        }
                        else
                        {
                            // An unknown type logs an error and skips this segment.
                            BLog.E("此线只应天上有，代码里面搞不定 ----查配置线段配置类型！！！！");
                            continue;
                        }
                    }
                    else
                    {
                        if (dng_road.line[nLineId].Type == E_DungeonLineType.OneWay)
                        {
                            if (ltVev2s.Count == 2)
                            {
                                _LineType = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
                            }
                            else if (ltVev2s.Count > 2)
                            {
                                if (k == 0)
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayStart_Small;
                                }
                                else if (k == ltVev2s.Count - 2)
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayEnd_Small;
                                }
                                else
                                {
                                    _LineType = UiDungeonLinePanel.E_LineType.OneWayMiddle_Small;
                                }
                            }
                            else
                            {
                                BLog.E("我可能画了条假线");
                                continue;
                            }
                        }
                        else if (dng_road.line[nLineId].Type == E_DungeonLineType.doubleWay)
                        {
                            _LineType = UiDungeonLinePanel.E_LineType.TwoWay_Small;
                        }
                        else
                        {
                            BLog.E("此线只应天上有，代码里面搞不定 ----查配置线段配置类型！！！！");
                            continue;
                        }
                    }

                    // Length value passed to the segment's Setup: 18 for the detail layer and 8
                    // for the thumbnail.
                    int length = 0;
                    if (isBigShow)
                    {
                        length = 18;
                    }
                    else
                    {
                        length = 8;
                    }

                    // Passes the layer's unit length as size, the same value that node icons
                    // receive.
                    uiSign.Setup(_LineType, ltVev2s[k], ltVev2s[k + 1], trsRoot, size, length);
                    aLine.ltLines.Add(uiSign);
                }

                return aLine;
            }
        }

        //虚线路线
        private class DungeonDummyLineContainer
        {
            /// <summary>
            /// Same ownership as DungeonLineContainer, for the dashed segments of one line index.
            /// </summary>
            private int m_nLineId = 0;

            public DungeonDummyLineContainer(int nLineId)
            {
                m_nLineId = nLineId;
            }

            public bool IsSameLine(int nLineId)
            {
                return m_nLineId == nLineId;
            }

            private List<UiDungeonDummyLinePanel> ltLines = new List<UiDungeonDummyLinePanel>();

            public void ReleaseLine()
            {
                for (int i = 0; i < ltLines.Count; i++)
                {
                    if (ltLines[i] != null)
                    {
                        ltLines[i].UiLogic.RemovePanel(ltLines[i].gameObject);
                        ltLines[i].Release();
                    }
                }

                ltLines.Clear();
            }

            static List<Vector2> ltVev2s = new List<Vector2>();

            /// <summary> 构造一条线 </summary>
            public static DungeonDummyLineContainer MakeLine(BomberUiLogicBase aLogic,
                CDungeonDummyLineInfo oDummyLineInfo, DungeonData aDungeonData, Transform trsRoot, int size,
                bool isBigShow = false)
            {
                ltVev2s.Clear();
                // Builds a single dashed segment at one end of the line: from the start node
                // toward the first waypoint when IsStarNode is set, otherwise from the end node
                // toward the last waypoint. Without waypoints it spans the whole line between the
                // two nodes.
                DungeonDummyLineContainer aLine = new DungeonDummyLineContainer(oDummyLineInfo.LineIndex);
                // 构建线段数据
                DungeonLineData dng_road = aDungeonData.road;
                if (dng_road != null)
                {
                    //构建开始节点
                    if (oDummyLineInfo.IsStarNode) //如果是起点,从StartNode到road到EndNode
                    {
                        DungeonNode startNode = aDungeonData.GetNodeById(dng_road.line[oDummyLineInfo.LineIndex].StartNode);
                        ltVev2s.Add(startNode.Pos);
                        if (dng_road.line[oDummyLineInfo.LineIndex].Road != null &&
                            dng_road.line[oDummyLineInfo.LineIndex].Road.Length > 0)
                        {
                            ltVev2s.Add(dng_road.line[oDummyLineInfo.LineIndex].Road[0]);
                        }

                        // Count is 1 only when no waypoint was added, so the opposite node becomes
                        // the second point.
                        if (ltVev2s.Count < 2)
                        {
                            startNode = aDungeonData.GetNodeById(dng_road.line[oDummyLineInfo.LineIndex].EndNode);
                            ltVev2s.Add(startNode.Pos);
                        }
                    }
                    else //如果是终点,反过来
                    {
                        DungeonNode endNode = aDungeonData.GetNodeById(dng_road.line[oDummyLineInfo.LineIndex].EndNode);
                        ltVev2s.Add(endNode.Pos);
                        if (dng_road.line[oDummyLineInfo.LineIndex].Road != null &&
                            dng_road.line[oDummyLineInfo.LineIndex].Road.Length > 0)
                        {
                            ltVev2s.Add(dng_road.line[oDummyLineInfo.LineIndex].Road[
                                dng_road.line[oDummyLineInfo.LineIndex].Road.Length - 1]);
                        }

                        if (ltVev2s.Count < 2)
                        {
                            endNode = aDungeonData.GetNodeById(dng_road.line[oDummyLineInfo.LineIndex].StartNode);
                            ltVev2s.Add(endNode.Pos);
                        }
                    }
                }

                // At most two points are gathered, so this makes one segment, or none when road
                // data is missing.
                for (int k = 0; k < ltVev2s.Count - 1; k++)
                {
                    GameObject obj =
                        aLogic.AddPanelWithPathAndLoacalData(
                            "Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_xian_xu.prefab",
                            trsRoot);
                    if (obj == null)
                    {
                        return null;
                    }


                    UiDungeonDummyLinePanel uiSign = obj.GetComponent(typeof(UiDungeonDummyLinePanel)) as UiDungeonDummyLinePanel;
                    if (uiSign == null)
                    {
                        return null;
                    }

                    // Dashed segments always use the small line types, whatever isBigShow is; any
                    // type other than OneWay or doubleWay keeps the one-way default.
                    UiDungeonLinePanel.E_LineType _LineType = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
                    if (dng_road.line[oDummyLineInfo.LineIndex].Type == E_DungeonLineType.OneWay)
                    {
                        _LineType = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
                    }
                    else if (dng_road.line[oDummyLineInfo.LineIndex].Type == E_DungeonLineType.doubleWay)
                    {
                        _LineType = UiDungeonLinePanel.E_LineType.TwoWay_Small;
                    }

                    // isBigShow only changes the length passed to Setup.
                    int length = 0;
                    if (isBigShow)
                    {
                        length = 18;
                    }
                    else
                    {
                        length = 8;
                    }

                    uiSign.Setup(_LineType, ltVev2s[k], ltVev2s[k + 1], trsRoot, size, length);
                    aLine.ltLines.Add(uiSign);
                }

                return aLine;
            }
        }


        /// <summary>
        /// Position and node id pair recorded for tap hit-testing.
        /// </summary>
        public class thePointInfo
        {
            public Vector3 thePoint_Pos; //坐标位置
            public int thePoint_ID; //坐标各自的节点ID
        }

        /// <summary>
        /// Signature for forwarding an event's data when a node icon asks to open its task.
        /// </summary>
        public delegate void DelegateOnOpenEventTask(DungeonEventData aDungeonEventData);


        /// <summary>
        /// Tracks one effect load: its path for ReleaseResource, the node it belongs to, and the
        /// pooled transform, which stays null until the load callback runs.
        /// </summary>
        private class ResourceInfo
        {
            public string strPath;
            public int nodeID;
            public Transform trsRoot;
        }
    }
}
