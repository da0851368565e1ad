/*
 * Builds a thumbnail map of a personal dungeon inside an NGUI scroll view and switches between
 * that thumbnail and a larger detail view. Setup looks up the dungeon's model data, then
 * InitTheThumbnailShow creates line, dummy-line and node panels under the small root, records node
 * positions and bounds, and attaches pooled effects to event nodes. ChangeToTheDetailShow and
 * ChangeToTheThumbnailShow only set flags; Update then calls SetTheChangeShowModel each frame to
 * fade a root widget, and when the fade ends it swaps the active roots and calls Foucus. Foucus
 * turns a node's local position into normalized scroll bar values, padding the content bounds with
 * invisible corner widgets that are created once per mode. Release returns the effects to the
 * pool, destroys those widgets and calls Hidden, which releases all line and node panels.
 */
using UnityEngine;
using System.Collections.Generic;
using RENLABEX.Engine;
using RENLABEX.Game;
using RENLABEX.Data;
using LiteExtra;
using LiteCommon;

namespace RENLABEX.Ui
{
	/// <summary>
	/// 个人副本地图容器.
	/// </summary>
	public class UiPersonalDungeonMapPanel : NGUIPanelBase
	{
		/// <summary>
		/// Root for the detail view. Mode switches activate and deactivate it, and SetTrsRoot
		/// scales it.
		/// </summary>
		[Header ("大图元素挂点")]
		public UnityEngine.Transform m_trsRoot;
		/// <summary>
		/// Foucus measures the detail content from this view's child 0 and the thumbnail content
		/// from child 1, so the hierarchy must keep that order.
		/// </summary>
		public UIScrollView m_uiScrollViewDungeonNode;
		/// <summary>
		/// Set after the padding widgets obj_1 and obj_2 are created under m_trsRoot, so later
		/// Foucus calls do not create them again. Release clears it.
		/// </summary>
		public bool isAdd_big = false;
		/// <summary>
		/// Same guard for obj_3 and obj_4 under small_Root_ts.
		/// </summary>
		public bool isAdd_small = false;

		[Header ("小图元素挂点")]
		public UnityEngine.Transform small_Root_ts;

		/// <summary>
		/// Its alpha is faded while leaving the detail view. It is disabled when no switch is
		/// running.
		/// </summary>
		[SerializeField][Header ("大图挂点————wight")]
		private UIWidget theBig_Root_Wight;

		/// <summary>
		/// Its alpha is faded while leaving the thumbnail view. After the fade, alpha goes back to
		/// 1 and the widget is disabled.
		/// </summary>
		[SerializeField][Header ("小图挂点————wight")]
		private UIWidget theSmall_Root_Wight;

		/// <summary>
		/// InitTheClickEvent_ChangeSalce attaches OnClickThePic to this object's click event.
		/// </summary>
		[SerializeField][Header ("Scrollview拖拽脚本所在位置")]
		private GameObject theBoxColler;

		/// <summary>
		/// 判断场景内显示的模式
		/// </summary>
		private bool isInDetailShow = false;
		/// <summary>
		/// obj_1 and obj_2 are empty widgets under the detail root, placed below-left and
		/// above-right of the node extremes by half the visible size. obj_3 and obj_4 do the same
		/// under the small root, so that edge nodes can still be scrolled to the centre.
		/// </summary>
		private GameObject obj_1;
		private GameObject obj_2;
		private GameObject obj_3;
		private GameObject obj_4;

		/// <summary>
		/// 需要滚到到指定位置时的Scrollview Bar（x轴）
		/// </summary>
		private float CurScrollBar_horizontalvalue;

		/// <summary>
		/// 需要滚到到指定位置时的Scrollview Bar (y轴)
		/// </summary>
		private float CurScrollBar_verticalvalue;

		/// <summary>
		/// 屏幕出现操作的时间
		/// </summary>
		private float pressScreenTime;

		/// <summary>
		/// 是否有触屏情况下的判断
		/// </summary>
		private bool isTouchTheScreen = false;

		/// <summary>
		/// 是否需要小图转大图
		/// </summary>
		private bool isNeedGotoBig = false;

		/// <summary>
		/// 是否需要大图转小图
		/// </summary>
		private bool isNeedGotoSmall = false;

		/// <summary>
		/// 需要跳转到的node点位的index
		/// </summary>
		private int CurIndex_Node;

		/// <summary>
		/// 当前的手势距离
		/// </summary>
		private float CurDistance_Gesture = 0;

		/// <summary>
		/// 上一次的手势距离
		/// </summary>
		private float LastDistance_Gesture = 0;

		/// <summary>
		/// 当前使用手势的累计时间
		/// </summary>
		private float CurGestureCostTime = 0;

		/// <summary>
		/// 两者之间差的距离量（当前动作做下来的距离变化量）
		/// </summary>
		private float theChangeDis = 0;

		/// <summary>
		/// 时间变化量
		/// </summary>
		private float theTimeCost = 0;

		/// <summary>
		/// 进入指定点的累计时间
		/// </summary>
		private float theTimeCost_Foucus = 0;


		/// <summary>
		/// Detail-view node panels. Foucus searches them for the player's world, and GotoThePoint*
		/// methods turn a point ID into an index in this list.
		/// </summary>
		private List<UiPersonalDungeonNodePanel> m_ltNodes = new List<UiPersonalDungeonNodePanel>();
		/// <summary>
		/// Detail-view line containers, one per line ID, checked by HaveLine.
		/// </summary>
		private List<DungeonLineContainer> m_ltLines = new List<DungeonLineContainer>();
		/// <summary>
		/// Thumbnail dummy-line containers, one per line index, checked by HaveDummyLine_small.
		/// </summary>
		private List<DungeonDummyLineContainer> m_ltDummyLines_small = new List<DungeonDummyLineContainer>();

		/// <summary>
		/// Passed as the size to the thumbnail panels and to UiDungeonTools.ConvertToMap when
		/// placing thumbnail effects.
		/// </summary>
		[Header ("缩略图单位长度设置")]
		public int small_unit_Lengh = 55;

		/// <summary>
		/// The detail-view counterpart of small_unit_Lengh.
		/// </summary>
		[Header ("正常图单位长度设置")]
		public int big_unit_Lengh = 170;

		/// <summary>
		/// CheckTheGesture compares this against the absolute change in distance between two
		/// touches, measured in the units ScreenToWorldPoint returns.
		/// </summary>
		[SerializeField][Header ("手势动作的有效距离")]
		private float theEffectiveDistance_TheGesture = 150;

		/// <summary>
		/// A pinch only counts while the accumulated two-finger time CurGestureCostTime is at or
		/// below this value.
		/// </summary>
		[SerializeField][Header ("手势动作操作的有效时间")]
		private float theEffectiveTime_TheGesture = 0.5f;

		/// <summary>
		/// Sets the fade length. With 1.2, the alpha reaches its 0.05 floor after 1.2 seconds of
		/// accumulated frame time.
		/// </summary>
		[SerializeField][Header ("缩略图和大图切换的时间")]
		private float theChangeTime = 1.2f;
		
		/// <summary>
		/// Divisor for theTimeCost_Foucus in SetTheScrollBarLerp. The scroll bars reach their
		/// targets when the accumulated time reaches this value.
		/// </summary>
		[SerializeField][Header ("大图定位到具体位置的时间")]
		private float theChangeTime_foucus = 1f;

		[SerializeField][Header ("缩略图下点击图标的有效距离差值（点击位置到图标中心点的距离）")]
		private float theClick_Effective_Value = 200;

		/// <summary>
		/// Thumbnail node panels. Their order matches theAllNodePoint_Pos_Small after each rebuild,
		/// and SetCurNodeFoucus_Small indexes this list.
		/// </summary>
		private List<UiPersonalDungeonNodePanel> m_ltNodes_small = new List<UiPersonalDungeonNodePanel> ();
		private List<DungeonLineContainer> m_ltLines_small = new List<DungeonLineContainer> ();

		/// <summary>
		/// 所有节点的位置信息（缩略图）
		/// </summary>
		private List<thePointInfo> theAllNodePoint_Pos_Small = new List<thePointInfo>();

		/// <summary>
		/// 所有节点的位置信息（大图）
		/// </summary>
		private List<thePointInfo> theAllNodePoint_Pos_Big = new List<thePointInfo>();


		/// <summary>
		/// Holds one entry per AddEffect call. The load callback fills each entry's transform.
		/// Entries are released and cleared in Release and before each rebuild adds its event
		/// effects.
		/// </summary>
		private List<ResourceInfo> m_arrEffect = new List<ResourceInfo> ();

		/// <summary>
		/// 大图情况下的右上角点.
		/// </summary>
		private Vector3 theRightTopPoint_big;

		/// <summary>
		/// 大图情况下的左下角点
		/// </summary>
		private Vector3 theLeftBottonPoint_big;

		/// <summary>
		/// 大图情况下中心点
		/// </summary>
		private Vector3 theCenterPoint_Big;

		/// <summary>
		/// 小图情况下的左下角点
		/// </summary>
		private Vector3 theLeftBottonPoint_small;

		/// <summary>
		/// 小图情况下的右上角点
		/// </summary>
		private Vector3 theRightTopPoint_small;

		/// <summary>
		/// 初始化大图模式下的点位数据情况
		/// </summary>
		private bool isFirstSetTheBoundPoint = true;

		/// <summary>
		/// 初始化小图模式下的点位数据情况
		/// </summary>
		private bool isFirstSetTheBoundPoint_small = true;

		[SerializeField][Header ("点击时间触发的最大时间")]
		private float theTime_Click = 0.5f;

		/// <summary>
		/// 需要进行判断的前提条件
		/// </summary>
		private bool isNeedToCheck = true;

		/// <summary>
		/// 每一次手指当前按下的位置点
		/// </summary>
		private Touch[] CurMoveFinger = new Touch[2];

		/// <summary>
		/// 是否刚进去时触碰到了手指操作，如果是的话，就需要赋值一个时间，来度量当前手指操作的时间
		/// </summary>
		private bool isFirstSet = true;

		/// <summary>
		/// 是否首次设置定位功能（只认为定位动作：左右滑动动作）
		/// </summary>
		private bool isFirstSettingFoucus = true;



		#region 私有方法


		/// <summary>
		/// Linear search by line ID over the detail-view containers.
		/// </summary>
		bool HaveLine(int nLineId)
		{
		    for (int i = 0; i < m_ltLines.Count; ++i)
            {
				if (m_ltLines[i].IsSameLine(nLineId))
                    return true;
            }
            return false;
		}

		/// <summary>
		/// Linear search by line index over the thumbnail dummy-line containers.
		/// </summary>
		bool HaveDummyLine_small(int nLineId)
		{
			for (int i = 0; i < m_ltDummyLines_small.Count; ++i)
			{
				if (m_ltDummyLines_small[i].IsSameLine(nLineId))
					return true;
			}
			return false;
		}
	
		/// <summary>
		/// The loop index is declared outside the loop, so RemoveAt uses the index where the first
		/// match stopped the loop.
		/// </summary>
		void ReleaseDummyLineContainer_small(int nLineId)
		{
			int i = 0;
			for (i = 0; i < m_ltDummyLines_small.Count; ++i)
			{
				if (m_ltDummyLines_small[i].IsSameLine(nLineId))
				{
					m_ltDummyLines_small[i].ReleaseLine();
					break;
				}
			}
			
			m_ltDummyLines_small.RemoveAt(i);
		}

		/// <summary>
		/// Null entries are skipped, so a destroyed or missing panel never counts as a match.
		/// </summary>
		bool HaveNode(int nNodeId)
        {
            for (int i = 0; i < m_ltNodes.Count; ++i)
            {
                if(m_ltNodes[i] != null && m_ltNodes[i].IsSameNode(nNodeId))
                    return true;
            }
            return false;
        }

		/// <summary>
		/// Releases and clears all three line lists. After this, the next Setup rebuilds every
		/// line, because the existence checks look only at these lists.
		/// </summary>
		void ReleaseLine()
		{
			for (int i = 0; i < m_ltLines.Count; ++i )
			{
				m_ltLines[i].ReleaseLine();
			}

			m_ltLines.Clear ();

			for(int a = 0; a < m_ltLines_small.Count; ++a)
			{
				m_ltLines_small[a].ReleaseLine();
			}

			m_ltLines_small.Clear ();

			for (int j = 0; j < m_ltDummyLines_small.Count; j++)
			{
				m_ltDummyLines_small[j].ReleaseLine();
			}

			m_ltDummyLines_small.Clear();

		}

		/// <summary>
		/// Each panel is first removed through its own UiLogic and then released. Both node lists
		/// end empty.
		/// </summary>
		void ReleaseNode()
		{
			for (int i = 0; i < m_ltNodes.Count; ++i)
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
		#endregion


		#region 显示数据

		/// <summary>
		/// Rebuilds the map from the dungeon info currently held by the game master's personal
		/// dungeon logic.
		/// </summary>
		public void Show()
		{
			Setup (CGameMaster.Instance.MoudlePlay.LogicPersonalDungeon.PersonalDungeonInfo);
		}

		/// <summary>
		/// Same rebuild path with the pushed info. Lines, dummy lines and nodes that already exist
		/// by ID are kept, so a repeat call only adds new ones.
		/// </summary>
		void OnDungeonUpdate(RENLABEX.Game.CPersonalDungeonInfo aDungeonInfo)
		{
			Setup (aDungeonInfo);
		}
		
		/// <summary>
		/// Releases lines before nodes. The padding widgets and effects stay until Release.
		/// </summary>
		public void Hidden()
		{
			ReleaseLine ();
			ReleaseNode ();
		}

		/// <summary>
		/// Scales x and y equally and keeps z at 1.
		/// </summary>
		public void SetTrsRoot(float socle)
		{
			m_trsRoot.transform.localScale = new Vector3(socle, socle, 1f);
		}

		/// <summary>
		/// Returns without changes if the dungeon ID is not in the model table. Otherwise it builds
		/// the thumbnail and marks the thumbnail as the current mode, so the next
		/// ChangeToTheDetailShow will proceed.
		/// </summary>
		public void Setup(RENLABEX.Game.CPersonalDungeonInfo aDungeonInfo)
		{
			PersonalDungeonModelData aDungeon = null;
			// TryGetValue leaves aDungeon null on a miss, and the null check below handles that.
			AData<PersonalDungeonModelData>.Dict.TryGetValue(aDungeonInfo.DungeonId, out aDungeon);
			if (aDungeon == null)
			{
				return;
			}


			//单独设置缩略图数据
			InitTheThumbnailShow (aDungeon, aDungeonInfo);

			isInDetailShow = false;
		}

		/// <summary>
		/// 设置前特定节点定位到scrollview中心区域
		/// </summary>
		/// <param name="index">Index.</param>
		void  SetCurNodeFoucus_Small(int index)
		{
			// The position is reset before the bounds are measured, so the scroll bar value is
			// computed from the unscrolled layout. An index of -1 means no node was marked as
			// holding the player, and the view stays at the reset position.
			if (m_uiScrollViewDungeonNode != null) {

				m_uiScrollViewDungeonNode.ResetPosition();

				if (index == -1) {
					return;
				}

				//设置滚动条的相对位置
				float relative_x = 0.5f;

				// Child 1 holds the thumbnail content.
				Bounds theAllTheBounds = NGUIMath.CalculateRelativeWidgetBounds(m_uiScrollViewDungeonNode.transform.GetChild(1));


				if (m_ltNodes_small [index] != null) {
					float allWidth = theAllTheBounds.max.x - theAllTheBounds.min.x;
					float showSize = m_uiScrollViewDungeonNode.panel.finalClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x;

					// The value is the node's offset from the leftmost centred position, divided
					// by the scrollable width. Example: bounds -500..500, clip width 420 and
					// softness 20 give a view of 400; a node at x=0 gives
					// (0-(-500+200))/(1000-400)=0.5, and a node at -300 gives 0.
					relative_x = (m_ltNodes_small [index].transform.localPosition.x - (theAllTheBounds.min.x + (m_uiScrollViewDungeonNode.panel.finalClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x) / 2)) / (allWidth - showSize);
					// Only the horizontal bar is set here. The vertical bar keeps its reset value.
					m_uiScrollViewDungeonNode.horizontalScrollBar.value = relative_x;

				}
			}
		}

		/// <summary>
		/// 设置前一节点定位到scrollview中心区域
		/// </summary>
		/// <param name="index">Index.</param>
		/// <param name="isTheDetailShow">If set to <c>true</c> is the detail show.</param>
		public void Foucus(int index = -1, bool isTheDetailShow = true)
		{
			if (m_uiScrollViewDungeonNode != null) {

				//当前定位的点位信息
				int  CurPointIndex = -1;

				//搜索得到当前节点的信息，该界面显示的时候需要定位到这个点的（主要是这个我在的界面显示的时候需要定位）
				WorldDungeonData t_WordDungeon = null;
				// There is no break, so when several nodes belong to the current world template,
				// the last one wins.
				for (int i = 0; i < m_ltNodes.Count; ++i) {
					if (m_ltNodes [i].aDungeonNodeInfo != null) {

						if (AData<WorldDungeonData>.Dict.TryGetValue (m_ltNodes [i].aDungeonNodeInfo.WorldId, out t_WordDungeon)
						    && t_WordDungeon.nWorldId == (RENLABEX.Game.CGameMaster.Instance.CurMoudle as CMoudlePlay).World.DatWorldTemplate.iId) {
							CurPointIndex = i;				
						}
					}
				}


				// The explicit index replaces the search result only in detail mode. In thumbnail
				// mode the index found in m_ltNodes is used to index m_ltNodes_small.
				if (index != -1 && isTheDetailShow) {
					CurPointIndex = index;
				}
             
				m_uiScrollViewDungeonNode.ResetPosition();

				//设置滚动条的相对位置
				float relative_x = 0.5f;
				float relative_y = 0;

				// The chosen list is assigned by reference, so s_nodeList points at the stored
				// panel list itself.
				List<UiPersonalDungeonNodePanel>  s_nodeList = new List<UiPersonalDungeonNodePanel> ();

				if (isTheDetailShow) {
					s_nodeList = m_ltNodes;
				} else {
					s_nodeList = m_ltNodes_small;
				}

				if (s_nodeList.Count > 0) {
					Bounds relativeBounds = new Bounds ();
					if (isTheDetailShow) 
					{
						// Bounds are measured again after the padding widgets may have been added,
						// so the final bounds include them.
						relativeBounds = NGUIMath.CalculateRelativeWidgetBounds (m_uiScrollViewDungeonNode.transform.GetChild(0));
						if (!isAdd_big) {

							isAdd_big = true;

							obj_1 = new GameObject ();
							obj_1.transform.parent = m_trsRoot;
							obj_1.transform.localScale = Vector3.one;
							obj_1.AddComponent<UIWidget>();

							// Moves the bottom-left extreme out by half the visible size on each
							// axis. Example: corner (-300,-200) with clip 420x320 and softness
							// 20x20 gives (-500,-350).
							Vector3 ll = new Vector3 (theLeftBottonPoint_big.x - (m_uiScrollViewDungeonNode.panel.baseClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x)*0.5f, 
							                          theLeftBottonPoint_big.y - (m_uiScrollViewDungeonNode.panel.baseClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y)*0.5f, 0);
							
							obj_1.transform.localPosition = ll;


							obj_2 = new GameObject ();
							obj_2.transform.parent = m_trsRoot;
							obj_2.transform.localScale = Vector3.one;
							obj_2.AddComponent<UIWidget>();
							
							Vector3 rt = new Vector3 (theRightTopPoint_big.x + (m_uiScrollViewDungeonNode.panel.baseClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x)*0.5f, 
							                          theRightTopPoint_big.y + (m_uiScrollViewDungeonNode.panel.baseClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y)*0.5f, 0);
							
							obj_2.transform.localPosition = rt;		
						}

						relativeBounds = NGUIMath.CalculateRelativeWidgetBounds (m_uiScrollViewDungeonNode.transform.GetChild(0));
					} else {
						relativeBounds = NGUIMath.CalculateRelativeWidgetBounds (m_uiScrollViewDungeonNode.transform.GetChild(1));
						if (!isAdd_small) {

							isAdd_small = true;

							obj_3 = new GameObject ();
							obj_3.transform.parent = small_Root_ts;
							obj_3.transform.localScale = Vector3.one;
							obj_3.AddComponent<UIWidget>();

							// The thumbnail padding uses the measured content bounds, not the
							// recorded small node extremes.
							Vector3 ll = new Vector3 (relativeBounds.min.x - (m_uiScrollViewDungeonNode.panel.baseClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x)*0.5f, 
							                          relativeBounds.min.y - (m_uiScrollViewDungeonNode.panel.baseClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y)*0.5f, 0);

							obj_3.transform.localPosition = ll;


							obj_4 = new GameObject ();
							obj_4.transform.parent = small_Root_ts;
							obj_4.transform.localScale = Vector3.one;
							obj_4.AddComponent<UIWidget>();

							Vector3 rt = new Vector3 (relativeBounds.max.x + (m_uiScrollViewDungeonNode.panel.baseClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x)*0.5f, 
							                          relativeBounds.max.y + (m_uiScrollViewDungeonNode.panel.baseClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y)*0.5f, 0);

							obj_4.transform.localPosition = rt;

						}

						relativeBounds = NGUIMath.CalculateRelativeWidgetBounds (m_uiScrollViewDungeonNode.transform.GetChild(1));
					}
					// With no node index, relative_x stays 0.5 and relative_y stays 0.
					if (CurPointIndex >= 0 && s_nodeList [CurPointIndex] != null) {

						float allWidth = relativeBounds.max.x - relativeBounds.min.x;
						float showSize = m_uiScrollViewDungeonNode.panel.finalClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x;

						relative_x = (s_nodeList [CurPointIndex].transform.localPosition.x - (relativeBounds.min.x + (m_uiScrollViewDungeonNode.panel.finalClipRegion.z - m_uiScrollViewDungeonNode.panel.clipSoftness.x) / 2))/ (allWidth - showSize);

						float allHeight = relativeBounds.max.y - relativeBounds.min.y;
						float showHeight = m_uiScrollViewDungeonNode.panel.finalClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y;

						// Measured down from the top of the content, so a node at the top-centred
						// position gives 0. Example: bounds -350..350 and visible height 300; a
						// node at y=200 gives (350-150-200)/(700-300)=0.
						relative_y = ((relativeBounds.max.y-(m_uiScrollViewDungeonNode.panel.finalClipRegion.w - m_uiScrollViewDungeonNode.panel.clipSoftness.y) / 2) -  s_nodeList [CurPointIndex].transform.localPosition.y)/(allHeight - showHeight);
					}
				}


				// A thumbnail with no located node is centred on both axes. Detail mode without a
				// node uses the defaults 0.5 and 0.
				if (!isTheDetailShow && CurPointIndex == -1) {
					m_uiScrollViewDungeonNode.horizontalScrollBar.value = 0.5f;
					m_uiScrollViewDungeonNode.verticalScrollBar.value = 0.5f;
				} else {
					m_uiScrollViewDungeonNode.horizontalScrollBar.value = relative_x;
					m_uiScrollViewDungeonNode.verticalScrollBar.value = relative_y;
				}
			}
		}
		#endregion

		#region 生命周期

		public override void Init ()
		{
			base.Init ();

		}

		/// <summary>
		/// Order: base release, then pooled effects returned and their resources released, then
		/// padding widgets destroyed and their flags cleared so the next Foucus recreates them, and
		/// finally Hidden releases lines and nodes.
		/// </summary>
		public override void Release ()
		{
			base.Release();

			if (m_arrEffect != null)
			{
				for (int i = 0; i < m_arrEffect.Count; i++)
				{
					if (m_arrEffect[i] != null)
					{
						ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.PreciousResource, m_arrEffect[i].trsRoot);
						ResourceManager.Instance.ReleaseResource(m_arrEffect[i].strPath);
					}
				}
				m_arrEffect.Clear();
			}

			if (isAdd_big) {
				isAdd_big = false;

				if (obj_1 != null) {
					Destroy (obj_1);
				}

				if (obj_2 != null) {
					Destroy (obj_2);
				}
			}

			if (isAdd_small) {
				isAdd_small = false;

				if (obj_3 != null) {
					Destroy (obj_3);
				}

				if (obj_4 != null) {
					Destroy (obj_4);
				}
			}
			Hidden ();
		}
		#endregion

		#region 判断手势动作

		#region  点击情况

		/// <summary>
		/// 初始化缩略图模式下的各个信息和Node信息
		/// </summary>
		/// <param name="aDungeon">A dungeon.</param>
		/// <param name="aDungeonInfo">A dungeon info.</param>
		public void InitTheThumbnailShow(PersonalDungeonModelData aDungeon, CPersonalDungeonInfo aDungeonInfo)
		{
			// The detail root's widget is disabled before the thumbnail is built.
			if (theBig_Root_Wight != null) {
				theBig_Root_Wight.enabled = false;
			}

			//连线
			List<int> ltLines = aDungeonInfo.Lines;
			// Each line ID is built only once. Existing containers are kept on a rebuild.
			if (ltLines != null)
			{
				for (int i = 0; i < ltLines.Count; ++i)
				{
					if (!HaveLine_Small(ltLines[i]))
					{
						// MakeLine returns null when a segment prefab or component is missing.
						// Nothing is stored then, so the line is tried again on the next Setup.
						DungeonLineContainer dun = DungeonLineContainer.MakeLine(UiLogic, ltLines[i], aDungeon, small_Root_ts, small_unit_Lengh);
						if (dun != null)
							m_ltLines_small.Add(dun);
					}
				}
			}

			List<CDungeonDummyLineInfo> ltDummyLines = aDungeonInfo.DummyLinks;
			if (ltDummyLines != null)
			{
				for (int i = 0; i < ltDummyLines.Count; ++i)
				{
					// A dummy link is skipped when a real thumbnail line with the same index
					// exists, so the solid line takes its place.
					if (HaveLine_Small(ltDummyLines[i].LineIndex))
					{
						continue;
					}

					if (!HaveDummyLine_small(ltDummyLines[i].LineIndex))
					{
						DungeonDummyLineContainer dun = DungeonDummyLineContainer.MakeLine(UiLogic, ltDummyLines[i], aDungeon, small_Root_ts, small_unit_Lengh);
						if (dun != null)
							m_ltDummyLines_small.Add(dun);
					}
				}
			}
		
			// Effects from the previous build are released first, so after this call only the
			// current events' effects remain.
			if(m_arrEffect != null)
			{
				for(int i = 0; i < m_arrEffect.Count; i++)
				{
					if(m_arrEffect[i] != null)
					{
						ResourceManager.Instance.ReleasePooled(ResourceManager.E_ResourceTag.PreciousResource, m_arrEffect[i].trsRoot);
						ResourceManager.Instance.ReleaseResource(m_arrEffect[i].strPath);
					}
				}
				m_arrEffect.Clear();
			}


			//节点
			List<CPersonalDungeonNodeInfo> ltNode = aDungeonInfo.Nodes;
            if (ltNode != null)
            {
				// Index in m_ltNodes_small of a node created in this call that reports
				// IsSelfInNode. The last such node wins, and the value stays -1 if none is found.
				int f_small = -1;

                for (int i = 0; i < ltNode.Count; ++i)
                {
                    if (!HaveNode_Small(ltNode[i].Id) )
                    {
						GameObject wNode = UiLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/DigongMain_SecretCaveModel.prefab", small_Root_ts);

                        // A failed load returns from the whole method, which skips focusing, the
                        // effect pass and the root activation.
                        if(wNode == null)
							return;

						UiPersonalDungeonNodePanel NodePanel = wNode.GetComponent(typeof(UiPersonalDungeonNodePanel)) as UiPersonalDungeonNodePanel;

						// A missing component skips only this node.
						if(NodePanel == null)
							continue;

                        NodePanel.UiLogic = UiLogic;

						NodePanel.Setup(aDungeon,ltNode[i],small_Root_ts,small_unit_Lengh, true, OnClickThePic);

						if (NodePanel.IsSelfInNode) {
							// Count is read before the Add, so it equals the index the panel is
							// about to get.
							f_small = m_ltNodes_small.Count;
						}

						//初始化坐标点位
						InitThePostionInfo_Small(NodePanel.Self_LocalPos);

						m_ltNodes_small.Add(NodePanel);
                    }

                }

				//定位到当前节点的中心点
				SetCurNodeFoucus_Small(f_small);

				//初始化当前的所有节点的position信息和指定节点的ID
				theAllNodePoint_Pos_Small.Clear ();
				// The position table is rebuilt from the full node list. Event nodes added below
				// are not in it until the next rebuild.
				for(int q = 0; q < m_ltNodes_small.Count ; q ++){

					thePointInfo thePoint = new UiPersonalDungeonMapPanel.thePointInfo ();
					thePoint.thePoint_ID = m_ltNodes_small[q].Self_ID;
					thePoint.thePoint_Pos = m_ltNodes_small [q].Self_LocalPos;
					theAllNodePoint_Pos_Small.Add (thePoint);
				}
            }


			//添加特效以及特殊点
			List<CPersonalDungeonEvent> arrEvent = aDungeonInfo.m_arrDungeonEvent;
			DungeonNode[] arrNode = aDungeonInfo.aDungeonData.point;
			// Nested search that matches every event to the dungeon data nodes with the same ID.
			for(int i = 0; i < arrEvent.Count; i++)
			{
				for(int j = 0; j < arrNode.Length; j++)
				{
					if(arrEvent[i].NodeId == arrNode[j].Id)
					{

						// An event node that has no panel yet gets one built from new node info
						// holding the node's ID, its world and this single event.
						if (!HaveNode_Small (arrNode [j].Id)) {
							
							GameObject node = UiLogic.AddPanelWithPathAndLoacalData ("Assets/Source_UI/UISource/Source_Prefab/package_ui_UnionSecretCaveWindow/DigongMain_SecretCaveModel.prefab", small_Root_ts);
							
							if (node == null)
								return;
							
							UiPersonalDungeonNodePanel NodePanel = node.GetComponent (typeof(UiPersonalDungeonNodePanel)) as UiPersonalDungeonNodePanel;
							
							if (NodePanel == null)
								continue;
							
							NodePanel.UiLogic = UiLogic;
							
							CPersonalDungeonNodeInfo n = new CPersonalDungeonNodeInfo ();
							n.Id = arrNode [j].Id;
							n.WorldId = arrNode [j].world;
							n.AddEvent (arrEvent [i]);
							
							NodePanel.Setup (aDungeon, n, small_Root_ts, small_unit_Lengh, true, OnClickThePic);
							
							//初始化坐标点位
							InitThePostionInfo_Small (NodePanel.Self_LocalPos);
							
							m_ltNodes_small.Add (NodePanel);
						}

						// An effect is added for every matching event, even when the node panel
						// already existed. Its position is converted from map coordinates at the
						// thumbnail unit length.
						Vector2 localPos = UiDungeonTools.ConvertToMap(arrNode[j].Pos, small_unit_Lengh);
						AddEffect((Vector3)localPos, arrEvent[i].NodeId);
					}
				}
			}


			// The thumbnail is left as the visible view: the detail root is inactive and the small
			// root is active.
			if (m_trsRoot != null) {
				m_trsRoot.gameObject.SetActive (false);
			}

			if (small_Root_ts != null) {
				small_Root_ts.gameObject.SetActive (true);
			}
		}

		/// <summary>
		/// 添加特殊的节点的效果
		/// </summary>
		/// <param name="Postion">Postion.</param>
		void AddEffect(Vector3 Postion,int nodeID)
		{
			// Does nothing unless the source table has that fixed entry and the small root exists.
			if (AData<SourceData>.Dict.ContainsKey(91100936) && small_Root_ts != null)
			{
				SourceData effect = (AData<SourceData>.Dict[91100936]);
				
				// The entry is added before loading starts, so the callback can find it by node
				// ID.
				ResourceInfo info = new ResourceInfo();
				info.nodeID = nodeID;
				info.strPath = effect.SourcePath;
				
				ResourceManager.DelegateResourceLoaded callback = delegate(string strResourcePath, Object objResource)
				{
					// Find returns the first entry with this node ID. Once that entry has a
					// transform, later loads for the same node place nothing.
					ResourceInfo temp = m_arrEffect.Find(delegate(ResourceInfo p)
					                                     {
						return p.nodeID == nodeID;
					});
					
					// Skips placement if the load failed, if the entry was cleared by Release or a
					// rebuild, or if the entry already holds an instance.
					if(objResource != null && temp != null && temp.trsRoot == null)
					{
						Transform target = ResourceManager.Instance.GetPooled(strResourcePath, ResourceManager.E_ResourceTag.PreciousResource, Vector3.zero, Quaternion.identity, null);
						target.parent = small_Root_ts.transform;
						target.localPosition = Postion;
						target.localScale = Vector3.one;
						// Turning the object off and on makes Unity call OnDisable and OnEnable,
						// so a reused pooled instance runs its enable logic again.
						target.gameObject.SetActive(false);
						target.gameObject.SetActive(true);
						temp.trsRoot = target;
					}
				};
				
				m_arrEffect.Add(info);
				// The callback may run later. If the list was cleared in the meantime, the
				// callback finds no entry and does nothing.
				ResourceManager.Instance.LoadResource(effect.SourcePath, ResourceManager.E_ResourcePersistType.Default, callback, null);
			}
		}

		/// <summary>
		/// Identity is the line ID alone. Geometry is not compared.
		/// </summary>
		bool HaveLine_Small(int nLineId)
		{
			for (int i = 0; i < m_ltLines_small.Count; ++i)
			{
				if (m_ltLines_small[i].IsSameLine(nLineId))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Identity is the node ID. Null panels are skipped.
		/// </summary>
		bool HaveNode_Small(int nNodeId)
		{
			for (int i = 0; i < m_ltNodes_small.Count; ++i)
			{
				if (m_ltNodes_small[i] != null && m_ltNodes_small[i].IsSameNode(nNodeId))
					return true;
			}
			return false;
		}


		#endregion

		#region 手势动作


		/// <summary>
		/// 对当前节点位置的情况做一次记录
		/// </summary>
		/// <param name="thePos">The position.</param>
		void InitThePostionInfo(Vector3 thePos){
			// The first call sets both corners to the point, and later calls widen each axis
			// separately. Example: (0,0), (100,-50), (-40,80) give bottom-left (-40,-50) and
			// top-right (100,80). A corner need not be any one node's position. Foucus uses these
			// corners to place the detail padding.
			if (isFirstSetTheBoundPoint) {
				theRightTopPoint_big = thePos;
				theLeftBottonPoint_big = thePos;
				isFirstSetTheBoundPoint = false;
			} else {
				if (thePos.x > theRightTopPoint_big.x) {
					theRightTopPoint_big.x = thePos.x;
				}

				if (thePos.x < theLeftBottonPoint_big.x) {
					theLeftBottonPoint_big.x = thePos.x;
				}


				if (thePos.y > theRightTopPoint_big.y) {
					theRightTopPoint_big.y = thePos.y;
				}

				if (thePos.y < theLeftBottonPoint_big.y) {
					theLeftBottonPoint_big.y = thePos.y;
				}
			}
		}


		/// <summary>
		/// Thumbnail version of the same running bounds, kept in separate corner fields and a
		/// separate first-call flag.
		/// </summary>
		void InitThePostionInfo_Small(Vector3 thePos)
		{
			if (isFirstSetTheBoundPoint_small) {
				theRightTopPoint_small = thePos;
				theLeftBottonPoint_small = thePos;
				isFirstSetTheBoundPoint_small = false;
			} else {
				if (thePos.x > theRightTopPoint_small.x) {
					theRightTopPoint_small.x = thePos.x;
				}
				
				if (thePos.x < theLeftBottonPoint_small.x) {
					theLeftBottonPoint_small.x = thePos.x;
				}
				
				
				if (thePos.y > theRightTopPoint_small.y) {
					theRightTopPoint_small.y = thePos.y;
				}
				
				if (thePos.y < theLeftBottonPoint_small.y) {
					theLeftBottonPoint_small.y = thePos.y;
				}
			}
		}

		/// <summary>
		/// Replaces any existing click handler on the collider object with OnClickThePic.
		/// </summary>
		void InitTheClickEvent_ChangeSalce()
		{
			if (theBoxColler != null) {
				UIEventListener.Get(theBoxColler).onClick  = OnClickThePic;
			}
		}

		/// <summary>
		/// update状态以下不触发
		/// </summary>
		void OnClickThePic(GameObject obj)
		{
		}



		/// <summary>
		/// Does nothing until the NGUI camera exists. The flag is passed by ref, so
		/// SetTheChangeShowModel can clear it when the fade ends.
		/// </summary>
		void Update()
		{
			if (UICamera.currentCamera == null) {
				return;
			}

			//================>切换状态
			if (isNeedGotoBig && small_Root_ts != null) {
				SetTheChangeShowModel (small_Root_ts.gameObject, ref isNeedGotoBig);
			}

			if (isNeedGotoSmall && m_trsRoot != null) {
				SetTheChangeShowModel (m_trsRoot.gameObject, ref isNeedGotoSmall);
			}
		}



		#region 切换状态
		/// <summary>
		/// 切换到缩略图下的状态
		/// </summary>
		public void ChangeToTheThumbnailShow()
		{
			// Runs only from detail mode. It shows the detail root and hides the small root so the
			// detail widget can be faded, and it sets isNeedToCheck false while the switch runs.
			if (isInDetailShow) {

				isNeedToCheck = false;
				if (m_trsRoot != null) {
					m_trsRoot.gameObject.SetActive (true);
				}

				if (small_Root_ts != null) {
					small_Root_ts.gameObject.SetActive (false);
				}

				isInDetailShow = false;

				if (m_trsRoot != null) {
					isNeedGotoSmall = true;
				}
			}
		}

		/// <summary>
		/// 切换到大图详情情况下的状态
		/// </summary>
		public void ChangeToTheDetailShow()
		{
			// Runs only from thumbnail mode. The fade flag is set only when m_trsRoot exists,
			// although Update then fades the small root.
			if (!isInDetailShow) {

				isNeedToCheck = false;
				isInDetailShow = true;

				if (m_trsRoot != null) {
					isNeedGotoBig = true;
				}
			}
		}
		#endregion

		#region 设置范围内的动作
		/// <summary>
		/// 检查点击结果
		/// </summary>
		/// <param name="_LocalPos">Finger position.</param>
		void CheckTheFingerTouch_ToBig(Vector3  _LocalPos, float _value, bool isToBig = true)
		{
			//进行放松手指时的位置检查
			List<thePointInfo> _canClickPoint = new List<thePointInfo> ();
			// Keeps every point whose squared distance from the touch is at or below _value
			// squared. Example: with _value 200, an offset of (120,160) gives 40000 and is kept.
			List<thePointInfo> _AllCanClickPoint = new List<thePointInfo> ();

			//不是当前派系下的情况下
			if (isToBig) {
				_AllCanClickPoint = theAllNodePoint_Pos_Small;
			//当前派系下
			} else {
				_AllCanClickPoint=theAllNodePoint_Pos_Big;
			}

			for (int i = 0; i < _AllCanClickPoint.Count; ++i) {
				if((Mathf.Pow((_AllCanClickPoint[i].thePoint_Pos.x-_LocalPos.x),2f)+Mathf.Pow((_AllCanClickPoint[i].thePoint_Pos.y-_LocalPos.y),2f))<=Mathf.Pow(_value,2f)){
					_canClickPoint.Add(_AllCanClickPoint[i]);
				}
			}             

		   //确定当前操作的点位信息
		   thePointInfo _currPoint = null;
		   // If no point is in range, _currPoint stays null.
		   if (_canClickPoint.Count > 0) {
			   
				float minValue=float.MaxValue;

				for(int j = 0 ; j < _canClickPoint.Count ; j ++){
					//可以继续操作的情况
					if((_LocalPos-_canClickPoint[j].thePoint_Pos).magnitude<minValue){
						//最终选择的点位
						_currPoint = _canClickPoint[j];
						
						minValue=(_LocalPos-_canClickPoint[j].thePoint_Pos).magnitude ;
					}					
				}
	           
		   }


		   //设置状态
		   if (!isInDetailShow) {
			   GotoThePointDetialShow (_currPoint);
		   } else {
			   GotoThePointThumbnailShow(_currPoint);
		   }

		}

		/// <summary>
		/// 前往具体的点位全图显示
		/// </summary>
		/// <param name="_PointInfo">Node I.</param>
		void GotoThePointDetialShow(thePointInfo _PointInfo){

			// A null point keeps the previous CurIndex_Node.
			if (_PointInfo != null) {
				for (int q = 0; q < m_ltNodes.Count; q++) {
					// The ID is matched in the detail list, so CurIndex_Node indexes m_ltNodes.
					if (m_ltNodes [q].Self_ID == _PointInfo.thePoint_ID) {
						CurIndex_Node = q;
						break;
					}
				}
			}

			ChangeToTheDetailShow ();
		}

		/// <summary>
		/// Also resolves the ID against the detail list before starting the switch.
		/// </summary>
		void GotoThePointThumbnailShow(thePointInfo _PointInfo){
			for (int q = 0; q < m_ltNodes.Count; q++) {
				if (m_ltNodes [q].Self_ID == _PointInfo.thePoint_ID) {
					CurIndex_Node = q;
					break;
				}
			}

			ChangeToTheThumbnailShow ();
		}
		#endregion

		#region 判断手势放缩情况
		void CheckTheGesture()
		{
			if (Input.touches == null) {
				return;
			}

			// With fewer than two touches, the timer is reset so the next pinch starts a new
			// window.
			if (Input.touches.Length >= 2) {

				RecordTheTime ();

				// Only the first two touches are read. A touch updates its stored copy only in the
				// Moved phase, so a finger that has not moved keeps its last stored position.
				for (int i = 0; i < Input.touches.Length; ++i) {
					if (Input.touches [i].phase == TouchPhase.Moved) {
						CurMoveFinger [i] = Input.touches [i];
					}
					if (i == 1) {
						break;
					}
				}

				// The screen positions are Vector2, which becomes a Vector3 with z 0 when
				// converted.
				Vector3 Finger1 = UICamera.currentCamera.ScreenToWorldPoint (CurMoveFinger [0].position);
				Vector3 Finger2 = UICamera.currentCamera.ScreenToWorldPoint (CurMoveFinger [1].position);

				CurDistance_Gesture = Mathf.Abs ((Finger1 - Finger2).magnitude);

				// The first measurement sets the baseline. LastDistance_Gesture is not assigned
				// anywhere else, so later frames compare against that first distance.
				if (LastDistance_Gesture == 0) {
					LastDistance_Gesture = CurDistance_Gesture;
				} else {

					// Example: the fingers spread from 300 to 460 within 0.3 seconds; the change
					// of 160 is over 150, so the detail view opens. Pinching inward by the same
					// amount opens the thumbnail.
					if (CurGestureCostTime <= theEffectiveTime_TheGesture) {

						theChangeDis = Mathf.Abs (CurDistance_Gesture - LastDistance_Gesture);
						if (CurDistance_Gesture >= LastDistance_Gesture) {
							if (theChangeDis > theEffectiveDistance_TheGesture) {
								//切换到大图状态
								ChangeToTheDetailShow ();
							}
						} else {
							if (theChangeDis > theEffectiveDistance_TheGesture) {	
								ChangeToTheThumbnailShow();
							}
						}
					}
				}

			}else{
				RevertTheTime ();
			}
		}
		#endregion 

		#region 记录手势者之间的信息
		/// <summary>
		/// The first frame of a two-finger session resets the timer to 0. Every frame then adds
		/// deltaTime.
		/// </summary>
		void RecordTheTime()
		{
			if (isFirstSet) {
				isFirstSet = false;
				CurGestureCostTime = 0;
			}
			CurGestureCostTime += Time.deltaTime;
		}

		/// <summary>
		/// Setting float.MaxValue makes the time check fail until RecordTheTime starts a new
		/// session.
		/// </summary>
		void RevertTheTime()
		{
			isFirstSet = true;
			CurGestureCostTime = float.MaxValue;
		}
		#endregion
		#endregion
		#region 设置模式的变化

		/// <summary>
		/// Runs once per frame while a switch flag is set. theTimeCost is shared by both
		/// directions.
		/// </summary>
		private void SetTheChangeShowModel(GameObject changeObj, ref bool isCanStop){


			if (changeObj == null) {
				return;
			}

			theTimeCost += Time.deltaTime;

			// The object identity decides which root widget fades.
			if (changeObj == m_trsRoot.gameObject) {
				
				if (theBig_Root_Wight != null) {
					theBig_Root_Wight.enabled = true;
					// Mathf.Lerp clamps t to 0..1, so alpha goes from 1 to 0.05. Example: at 0.6
					// of 1.2 seconds, t is 0.5 and alpha is 0.525.
					theBig_Root_Wight.alpha = Mathf.Lerp (1f, 0.05f,theTimeCost / theChangeTime);
				}
			} else if(changeObj == small_Root_ts.gameObject){
				
				if (theSmall_Root_Wight != null) {
					theSmall_Root_Wight.enabled = true;
					theSmall_Root_Wight.alpha = Mathf.Lerp (1f, 0.05f,theTimeCost / theChangeTime);
				}
			}


			// The fade ends when either widget is at or below 0.05. The widget that is not fading
			// stays at 1.
			if (theBig_Root_Wight.alpha <= 0.05f || theSmall_Root_Wight.alpha <= 0.05f) {

				theTimeCost = 0f;

				// Clears the caller's switch flag through the ref parameter, which stops further
				// calls from Update.
				isCanStop = false;

				isNeedToCheck = true;

				// Both widgets go back to full alpha and are disabled, ready for the next switch.
				if (theBig_Root_Wight != null) {
					theBig_Root_Wight.alpha = 1;
					theBig_Root_Wight.enabled = false;
				}

				if (theSmall_Root_Wight != null) {
					theSmall_Root_Wight.alpha = 1;
					theSmall_Root_Wight.enabled = false;
				}

				// The final layout follows isInDetailShow, which the Change* methods set before
				// the fade began.
				if (isInDetailShow) {

					if (m_trsRoot != null) {
						m_trsRoot.gameObject.SetActive (true);
					}

					if (small_Root_ts != null) {
						small_Root_ts.gameObject.SetActive (false);
					}

					// CurIndex_Node may have been set by a GotoThePoint* method, and Foucus uses
					// it in detail mode.
					Foucus (CurIndex_Node);

				} else {
					if (m_trsRoot != null) {
						m_trsRoot.gameObject.SetActive (false);
					}

					if (small_Root_ts != null) {
						small_Root_ts.gameObject.SetActive (true);
					}

					//修改ngui Scrollview设计（具体原因还没有找到，只能临时考虑此方式）
					if (m_uiScrollViewDungeonNode != null) {
						m_uiScrollViewDungeonNode.ResetPosition();
					}

					// In thumbnail mode Foucus ignores the index and uses its own search.
					Foucus (CurIndex_Node, false);
				}
			}
				
		}

		/// <summary>
		/// Each frame lerps from the current value toward the target with a t that keeps growing,
		/// so the motion eases out. Lerp clamps t, so once the accumulated time reaches
		/// theChangeTime_foucus, the values equal the targets exactly.
		/// </summary>
		private void SetTheScrollBarLerp(ref bool isNeedContinue){

			theTimeCost_Foucus += Time.deltaTime;

			if (m_uiScrollViewDungeonNode != null) {


				if (m_uiScrollViewDungeonNode.verticalScrollBar != null && m_uiScrollViewDungeonNode.horizontalScrollBar != null) {

					m_uiScrollViewDungeonNode.horizontalScrollBar.value = Mathf.Lerp (m_uiScrollViewDungeonNode.horizontalScrollBar.value, CurScrollBar_horizontalvalue, theTimeCost_Foucus / theChangeTime_foucus);
					m_uiScrollViewDungeonNode.verticalScrollBar.value = Mathf.Lerp (m_uiScrollViewDungeonNode.verticalScrollBar.value, CurScrollBar_verticalvalue, theTimeCost_Foucus / theChangeTime_foucus);
				
				}


				// Exact equality ends the motion. That requires the bars to hold the target values
				// as given.
				if (m_uiScrollViewDungeonNode.horizontalScrollBar.value == CurScrollBar_horizontalvalue
					&& m_uiScrollViewDungeonNode.verticalScrollBar.value == CurScrollBar_verticalvalue) {

					isNeedContinue =false;

					// Resets the timer for the next focus move.
					theTimeCost_Foucus = 0;
				}
			}
		}
		#endregion
		#endregion


		#region UI挂载
		/// <summary>
		/// Groups every segment panel of one line ID, so the whole line is released together.
		/// </summary>
		class DungeonLineContainer
		{
			private int m_nLineId;
			private List<UiDungeonLinePanel> ltLines = new List<UiDungeonLinePanel>();

			public DungeonLineContainer(int nLineId)
			{
				m_nLineId = nLineId;
			}

			public  bool IsSameLine(int nLineId)
			{
				return m_nLineId == nLineId;
			}

			public void ReleaseLine()
			{
				for (int i = 0; i < ltLines.Count; ++i)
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
			/// Static buffer shared by all calls and cleared at the start of each MakeLine, so
			/// MakeLine must not be re-entered while it runs.
			/// </summary>
			static List<Vector2> ltVev2s = new List<Vector2>();

			/// <summary>
			/// Builds a polyline from the start node, each Road corner and then the end node, with
			/// one panel per consecutive pair. Example: 2 corners give 4 points and 3 segments.
			/// nLineId is used directly as an index into the line array.
			/// </summary>
			public static DungeonLineContainer MakeLine(BomberUiLogicBase aLogic, int nLineId, PersonalDungeonModelData aPersonalDungeonData, Transform trsRoot, int size,bool isBigShow = false)
			{
				ltVev2s.Clear();
				
				DungeonLineContainer lineContainer = new DungeonLineContainer(nLineId);
				DungeonLine[] arrLine = aPersonalDungeonData.line;

				// A null line array leaves the buffer empty, and an empty container is returned.
				if (arrLine != null)
				{
					//设置起始位置
					DungeonNode node = aPersonalDungeonData.GetNodeById(arrLine[nLineId].StartNode);
					ltVev2s.Add(node.Pos);

					//设置拐角位置
					if (arrLine[nLineId].Road != null)
					{
						for (int i = 0; i < arrLine[nLineId].Road.Length; ++i)
						{
							ltVev2s.Add(arrLine[nLineId].Road[i]);
						}
					}

					//设置结束位置
					node = aPersonalDungeonData.GetNodeById(arrLine[nLineId].EndNode);
					ltVev2s.Add(node.Pos);
				}

				for (int i = 0; i < ltVev2s.Count - 1; ++i)
				{
					
					GameObject line = aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_Big_xian_0.prefab", trsRoot);
					// Returning null discards the container, including any segments already
					// created.
					if (line == null)
						return null;
					
					UiDungeonLinePanel panel = line.GetComponent(typeof(UiDungeonLinePanel)) as UiDungeonLinePanel;
					if (panel == null)
						return null;
					
					UiDungeonLinePanel.E_LineType type = UiDungeonLinePanel.E_LineType.None;
					if (isBigShow) {

						//单行这种情况还需要处理
						if (arrLine [nLineId].Type == E_DungeonLineType.OneWay) {

							// Example with 4 points: segment 0 is the start type, segment 1 the
							// middle type and segment 2 (Count-2) the end type. Exactly 2 points
							// give one start-to-end segment.
							if (ltVev2s.Count == 2) {
								type = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Big;
							} else if (ltVev2s.Count > 2) {
								if (i == 0) {
									type = UiDungeonLinePanel.E_LineType.OneWayStart_Big;
								} else if (i == ltVev2s.Count - 2) {
									type = UiDungeonLinePanel.E_LineType.OneWayEnd_Big;
								} else {
									type = UiDungeonLinePanel.E_LineType.OneWayMiddle_Big;
								}
							}else {
								BLog.E("我可能画了条假线");
								continue;
							}

						} else if (arrLine [nLineId].Type == E_DungeonLineType.TwoWay) {
							type = UiDungeonLinePanel.E_LineType.TwoWay_Big;
						}else{
							BLog.E("此线只应天上有，代码里面搞不定 ----查配置线段配置类型！！！！");
							continue;
						}
								
					} else {

						
						//单行这种情况还需要处理
						if (arrLine [nLineId].Type == E_DungeonLineType.OneWay) {

							if (ltVev2s.Count == 2) {
								type = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
							} else if (ltVev2s.Count > 2) {
								if (i == 0) {
									type = UiDungeonLinePanel.E_LineType.OneWayStart_Small;
								} else if (i == ltVev2s.Count - 2) {
									type = UiDungeonLinePanel.E_LineType.OneWayEnd_Small;
								} else {
									type = UiDungeonLinePanel.E_LineType.OneWayMiddle_Small;
								}
							}else {
								BLog.E("我可能画了条假线");
								continue;
							}
							
						} else if (arrLine [nLineId].Type == E_DungeonLineType.TwoWay) {
							type = UiDungeonLinePanel.E_LineType.TwoWay_Small;
						}else{
							BLog.E("此线只应天上有，代码里面搞不定 ----查配置线段配置类型！！！！");
							continue;
						}

					}

					// The offset is 18 for the detail view and 8 for the thumbnail, and it is
					// passed to the segment setup.
					int offset = 0;
					if (isBigShow) {
						offset = 18;
					} else {
						offset = 8;
					}
					panel.Setup(type, ltVev2s[i], ltVev2s[i + 1], trsRoot, size, offset);
					lineContainer.ltLines.Add(panel);
				}
				
				return lineContainer;
			}
		}

		/// <summary>
		/// Holds the short stub segments drawn for a line index, released as one group.
		/// </summary>
		class DungeonDummyLineContainer
		{
			private int m_nLineId;
			private List<UiDungeonDummyLinePanel>  ltLines = new List<UiDungeonDummyLinePanel> ();

			public DungeonDummyLineContainer(int nLineId)
			{
				m_nLineId = nLineId;
			}
			
			public bool IsSameLine(int nLineId)
			{
				return m_nLineId == nLineId;
			}
			
			public void ReleaseLine()
			{
				for (int i = 0; i < ltLines.Count; ++i)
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

			/// <summary>
			/// Builds at most one segment from one end of the line. IsStarNode starts at the start
			/// node and goes to the first corner; otherwise it starts at the end node and goes to
			/// the last corner. The far node is used when there are no corners.
			/// </summary>
			public static DungeonDummyLineContainer MakeLine(BomberUiLogicBase aLogic, CDungeonDummyLineInfo oDummyLineInfo, PersonalDungeonModelData aDungeonData, Transform trsRoot, int size,bool isBigShow = false)
			{
				ltVev2s.Clear();
				
				DungeonDummyLineContainer lineContainer = new DungeonDummyLineContainer(oDummyLineInfo.LineIndex);
				DungeonLine[] arrLine = aDungeonData.line;
				if (arrLine != null)
				{
					if (oDummyLineInfo.IsStarNode)
					{
						//设置起始位置
						DungeonNode node = aDungeonData.GetNodeById(arrLine[oDummyLineInfo.LineIndex].StartNode);
						ltVev2s.Add(node.Pos);

						//设置拐角位置
						if (arrLine[oDummyLineInfo.LineIndex].Road != null && arrLine[oDummyLineInfo.LineIndex].Road.Length > 0)
						{
							ltVev2s.Add(arrLine[oDummyLineInfo.LineIndex].Road[0]);
						}

						//设置结束位置
						if (ltVev2s.Count < 2)
						{
							// Fewer than two points means the line has no corners, so the other
							// end node closes the segment.
							node = aDungeonData.GetNodeById(arrLine[oDummyLineInfo.LineIndex].EndNode);
							ltVev2s.Add(node.Pos);
						}
					}
					else
					{
						//设置起始位置
						DungeonNode node = aDungeonData.GetNodeById(arrLine[oDummyLineInfo.LineIndex].EndNode);
						ltVev2s.Add(node.Pos);
						
						//设置拐角位置
						if (arrLine[oDummyLineInfo.LineIndex].Road != null && arrLine[oDummyLineInfo.LineIndex].Road.Length > 0)
						{
							ltVev2s.Add(arrLine[oDummyLineInfo.LineIndex].Road[arrLine[oDummyLineInfo.LineIndex].Road.Length - 1]);
						}
						
						//设置结束位置
						if (ltVev2s.Count < 2)
						{
							node = aDungeonData.GetNodeById(arrLine[oDummyLineInfo.LineIndex].StartNode);
							ltVev2s.Add(node.Pos);
						}

					}
				}
				
				for (int i = 0; i < ltVev2s.Count - 1; ++i)
				{
					GameObject line = aLogic.AddPanelWithPathAndLoacalData("Assets/Source_UI/UISource/Source_Prefab/package_ui_DigongMainWindow/DigongMain_xian_xu.prefab", trsRoot);
					if (line == null)
						return null;
					
					UiDungeonDummyLinePanel panel = line.GetComponent(typeof(UiDungeonDummyLinePanel)) as UiDungeonDummyLinePanel;
					if (panel == null)
						return null;
					
					// Types are always thumbnail types, even when isBigShow is true. Only the
					// offset depends on isBigShow.
					UiDungeonLinePanel.E_LineType type = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
					if (arrLine[oDummyLineInfo.LineIndex].Type == E_DungeonLineType.OneWay)
					{
						type = UiDungeonLinePanel.E_LineType.OneWayStartToEnd_Small;
					}
					else if (arrLine[oDummyLineInfo.LineIndex].Type == E_DungeonLineType.TwoWay)
					{
						type = UiDungeonLinePanel.E_LineType.TwoWay_Small;
					}

					int offset = 0;
					if (isBigShow) {
						offset = 18;
					} else {
						offset = 8;
					}
					panel.Setup(type, ltVev2s[i], ltVev2s[i + 1], trsRoot, size, offset);
					
					lineContainer.ltLines.Add(panel);
				}
				
				return lineContainer;
			}
		}

		/// <summary>
		/// 记录节点的位置信息
		/// </summary>
		public class thePointInfo{

			/// <summary>
			/// Map-local position and node ID that CheckTheFingerTouch_ToBig uses to find the
			/// nearest node and map it back to a panel.
			/// </summary>
			public Vector3 thePoint_Pos;
			public int thePoint_ID;
		}

		/// <summary>
		/// Records one requested effect. trsRoot stays null until the load callback places a pooled
		/// instance.
		/// </summary>
		class ResourceInfo
		{
			public string strPath;
			public int nodeID;
			public Transform trsRoot;
		}
		
		#endregion
	}
}
