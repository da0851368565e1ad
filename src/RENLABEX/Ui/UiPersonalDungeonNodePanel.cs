/*
 * Places one personal-dungeon node on a map and lets the player open its explanation window. Setup
 * parents the node under the given root and positions it from the node's map position and size. It
 * looks up the node's world dungeon entry to fill the icon (the small icon for thumbnails), tag
 * label and name, and to decide whether the player's current world matches the node. A click opens
 * a lazily created UiDungeonRoomExplainLogic for the node, and Release closes that window. Other
 * code can read the node's id, local position and self-in-node flag, or use IsSameNode to match a
 * node id.
 */
using UnityEngine;
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiPersonalDungeonNodePanel : NGUIPanelBase
    {
        #region UI Content
        public UILabel m_uiLabelName;
        public UISprite m_uiSprite;

        public GameObject m_objCollider = null;
        public GameObject m_objSelfInRoot = null;

        /// <summary>
        /// 背景
        /// </summary>
        public GameObject m_bg = null;
        public GameObject m_objMark = null;
        public GameObject m_objSpecialEvt = null;

        [SerializeField]
        [Header("标签总挂点")]
        private GameObject m_objLabel;

        [SerializeField]
        [Header("标签文字")]
        private UILabel m_TxtLabel;
        #endregion
        #region PrivateField
        private CPersonalDungeonNodeInfo m_aDungeonNodeInfo = null;

        private bool m_bIsSelfInNode = false;

        private UiDungeonRoomExplainLogic NodeRoomExplainLogic;

        /// <summary>
        /// Null until Setup is called with node info.
        /// </summary>
        public CPersonalDungeonNodeInfo aDungeonNodeInfo {
            get 
            { 
                return m_aDungeonNodeInfo; 
            }
        }

        private Vector3 theSelf_LocalPos = new Vector3();
        /// <summary>
        /// 自身Localpos
        /// </summary>
        public Vector3 Self_LocalPos
        {
            get
            {
                return theSelf_LocalPos;
            }
        }
        /// <summary>
        /// Stays -1 until Setup receives non-null node info.
        /// </summary>
        private int theSelf_ID = -1;
        /// <summary>
        /// 自身的ID
        /// </summary>
        public int Self_ID
        {
            get
            {
                return theSelf_ID;
            }
        }

        /// <summary>
        /// Recomputed only when Setup finds the world dungeon entry and m_objSelfInRoot is
        /// assigned. Otherwise it keeps its last value.
        /// </summary>
        public bool IsSelfInNode
        {
            get
            {
                return m_bIsSelfInNode;
            }
        }

        private bool m_isTheThumbnail = false;
        #endregion
        #region System API
        /// <summary>
        /// The background starts hidden. Only Setup turns it back on, and only for non-thumbnail
        /// nodes.
        /// </summary>
        public override void Init()
        {
            base.Init();

            if (null != m_bg)
            {
                m_bg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 点击节点，打开地宫层面说明界面
        /// </summary>
        /// <param name="go"></param>
        private void OnClickMe(GameObject go)
        {
            if (null == m_aDungeonNodeInfo)
                return;

            OpenDungeonRoom();
        }


        /// <summary>
        /// 打开地宫层面说明界面
        /// </summary>
        private void OpenDungeonRoom()
        {
            // One explain logic is created per node panel and reused. Open is skipped while it is
            // already showing, so repeated clicks do not reopen it.
            if(NodeRoomExplainLogic==null)
                NodeRoomExplainLogic = new UiDungeonRoomExplainLogic();

            if(!NodeRoomExplainLogic.IsShowing)
            {
                NodeRoomExplainLogic.Open(m_aDungeonNodeInfo);
            }


        }




        #endregion
        #region PublicFunction
        /// <summary>
        /// With null node info, Setup only stores it and hooks the click, leaving position and
        /// visuals unchanged. The click uses assignment rather than +=, so calling Setup again
        /// replaces the handler instead of stacking it.
        /// </summary>
        public void Setup(PersonalDungeonModelData aDungeonData,CPersonalDungeonNodeInfo aDungeonNodeInfo, Transform trsRoot, int size, bool isTheThumbnail = false , UIEventListener.VoidDelegate _isClick=null)
        {
            m_aDungeonNodeInfo = aDungeonNodeInfo;
            m_isTheThumbnail = isTheThumbnail;

            if (null != m_objCollider)
                UIEventListener.Get(m_objCollider).onClick = OnClickMe;

            if (null != m_aDungeonNodeInfo)
            {
                DungeonNode tNode = aDungeonData.GetNodeById(m_aDungeonNodeInfo.Id);

                // The map conversion uses the size argument. The result is cached as Self_LocalPos
                // together with the node id.
                Vector2 vecPos = UiDungeonTools.ConvertToMap(tNode.Pos, size);
                transform.parent = trsRoot;
                transform.localEulerAngles = Vector3.zero;
                transform.localScale = Vector3.one;
                transform.localPosition = vecPos;
                theSelf_LocalPos = vecPos;
                theSelf_ID = aDungeonNodeInfo.Id;

                WorldDungeonData dungeonData = null;
                AData<WorldDungeonData>.Dict.TryGetValue(aDungeonNodeInfo.WorldId, out dungeonData);

                if (null != m_uiSprite)
                {
                    int nIcon = 0;

                    // If the world dungeon entry is missing and a sprite is assigned, Setup
                    // returns here. The tag, name and self marker are then left untouched.
                    if (null == dungeonData)
                        return;

                    if (0 == nIcon)
                    {
                        if(m_isTheThumbnail)
                        {
                            nIcon = dungeonData.icon_small;
                        }
                        else
                        {
                            nIcon = dungeonData.icon;
                        }
                    }

                    SetIcon(m_uiSprite, nIcon, null, false);
                }

                //设置特殊标签
                if(null!=m_objLabel)
                {
                    // A tag of 0 hides the label. Any other value shows it, but the text is only
                    // replaced when that id exists in the text table, so otherwise the old text
                    // remains.
                    if(dungeonData.icon_tag==0)
                    {
                        //隐藏
                        m_objLabel.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_objLabel.gameObject.SetActive(true);

                        if(m_TxtLabel!=null)
                        {
                            if(AData<TxtData>.Dict.ContainsKey(dungeonData.icon_tag))
                            {
                                m_TxtLabel.text = AData<TxtData>.Dict[dungeonData.icon_tag].Txt;
                            }

                        }
                    }
                }


                if (null != m_uiLabelName)
                {
                    // A null name leaves the label untouched. An empty name is written and then
                    // hidden.
                    if (null != dungeonData.strName)
                    {
                        m_uiLabelName.text = dungeonData.strName;
                        if (string.IsNullOrEmpty(dungeonData.strName))
                        {
                            m_uiLabelName.gameObject.SetActive(false);
                        }
                        else
                        {
                            m_uiLabelName.gameObject.SetActive(true);
                        }
                    }
                }

                if (null != m_objSelfInRoot)
                {
                    WorldDungeonData aWorldDungeonData = null;
                    if (AData<WorldDungeonData>.Dict.TryGetValue(m_aDungeonNodeInfo.WorldId, out aWorldDungeonData))
                    {
                        // The node counts as the player's location when its world id equals the
                        // current play module's world template id.
                        m_bIsSelfInNode = aWorldDungeonData.nWorldId == (CGameMaster.Instance.CurMoudle as CMoudlePlay).World.DatWorldTemplate.iId;

                        m_objSelfInRoot.SetActive(m_bIsSelfInNode);

                        if(null!=m_bg)
                        {
                            // The background is shown only for full-size nodes, and only once the
                            // world entry lookup succeeds.
                            m_bg.SetActive(!m_isTheThumbnail);
                        }
                    }
                   
                }
            }
        }
        /// <summary>
        /// 是否指向给定id
        /// </summary>
        /// <param name="nNodeId"></param>
        /// <returns></returns>
        public bool IsSameNode(int nNodeId)
        {
            return null != m_aDungeonNodeInfo && m_aDungeonNodeInfo.Id == nNodeId;
        }
        #endregion

        #region 寻路
        /// <summary>
        /// 打开是否打开寻路界面
        /// </summary>
        /// <param name="nDungeonId"></param>
        private void OpenEnterWayAskBox(int nDungeonId)
        {
            // The message box text and confirm label start from CTools text entries and are
            // replaced by TxtData entries when those ids exist. The callback handed to OpenAskBox
            // runs FindWay with the given dungeon id.
            CMoudlePlay aPlay = CGameMaster.Instance.MoudlePlay;
            if (null != aPlay)
            {
                UiMessageBoxLogic.DelegateBtnCallBack callback = delegate { aPlay.LogicDungeon.FindWay(nDungeonId); };
                UiMessageBoxLogic messageBox = new UiMessageBoxLogic();
                string txt = CTools.GetTextByStrID(90190130);
                TxtData texttemp;
                if (LiteExtra.AData<TxtData>.Dict.TryGetValue(90094751, out texttemp))
                {
                    txt = texttemp.Txt;
                }
                string confirm = CTools.GetTextByStrID(90190131);
                TxtData confirmtemp;
                if (LiteExtra.AData<TxtData>.Dict.TryGetValue(90090151, out confirmtemp))
                {
                    confirm = confirmtemp.Txt;
                }
                messageBox.OpenAskBox(txt, callback, confirm);
            }
        }
        #endregion

        /// <summary>
        /// Closing the explain window before the base release keeps it from staying open after the
        /// node is gone.
        /// </summary>
        public override void Release()
        {
            //首先释放掉界面哟
            if (NodeRoomExplainLogic != null)
                NodeRoomExplainLogic.Close();

            base.Release();
        }
    }
}
