/*
 * Tooltip for an eight-door node. Once the window has finished showing, it asks the logic to hide
 * the tip and then listens to EventShowEightDoorTips. Each event activates the root, fills the
 * labels from the door's config and from the current and previous astrotech stages, and moves the
 * tip next to the given world point. Release removes the subscription. Displayed levels are
 * relative to the previous stage's cap for that door.
 */
using RENLABEX.Game;
using RENLABEX.Data;

using System.Linq;
using UnityEngine;
using LiteExtra;

namespace RENLABEX.Ui
{
    public class UiEightDoorTipsDesigner : NGUIDesignerBase
    {
        [SerializeField]
        [Tooltip("根节点")]
        private GameObject m_objMine;

        [SerializeField]
        [Tooltip("两仪名字")]
        private UILabel m_iAstrotechName;

        [SerializeField]
        [Tooltip("门的等级")]
        private UILabel m_iDoorLevel;

        [SerializeField]
        [Tooltip("门的经验")]
        private UILabel m_iDoorExp;

        [SerializeField]
        [Tooltip("门当前属性名和值")]
        private UILabel m_iCurrDoorProp;

        [SerializeField]
        [Tooltip("门下一级属性值")]
        private UILabel m_iNextDoorProp;

        [SerializeField]
        [Tooltip("背景")]
        private UISprite m_sprBackground;

        private UiEightDoorTipsLogic m_iLogic;

        public override void Init()
        {
            base.Init();

            // UiLogic must be a UiEightDoorTipsLogic, otherwise this cast throws.
            m_iLogic = (UiEightDoorTipsLogic)UiLogic;
        }

        public override void Release()
        {
            // The subscription is added in ShowFinished rather than Init, so tips are received
            // only after the window has finished showing.
            m_iLogic.EventShowEightDoorTips -= ShowTips;
            m_iLogic = null;

            base.Release();
        }

        public override void ShowFinished()
        {
            base.ShowFinished();

            InitMe();

            m_iLogic.EventShowEightDoorTips += ShowTips;
        }

        private void InitMe()
        {
            // The tip starts hidden until the first ShowTips event.
            m_iLogic.HideTips();
        }

        public void ShowTips(DoorInfo door, Vector3 v3Pos)
        {
            if (m_objMine != null)
            {
                m_objMine.SetActive(true);
            }

            LoadUI(door);

            // Bounds are measured after LoadUI, so the size reflects the new label text.
            Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds(transform);

            // The point is converted into the parent's local space, and the signs of x and y tell
            // which side of the parent's origin it lies on.
            Vector3 v = transform.parent.InverseTransformPoint(v3Pos);

            // The tip is offset by half its size toward the parent's origin, e.g. a point up and
            // to the right of the origin moves the tip left and down.
            transform.position = v3Pos + new Vector3
            (
                bounds.size.x / 2 * (v.x > 0 ? -1 : 1), 
                bounds.size.y / 2 * (v.y > 0 ? -1 : 1)
            );
        }

        private void LoadUI(DoorInfo door)
        {
            EightDoorData aEightDoorData;
            int doorId = 97000000 + door.nType;
            if (AData<EightDoorData>.Dict.TryGetValue(doorId, out aEightDoorData))
            {

                if (m_iAstrotechName != null)
                {
                    m_iAstrotechName.text = aEightDoorData.strName;
                }

                if (m_iDoorLevel != null)
                {
                    var astroInfo = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
                    // This return ends LoadUI, so the experience and property labels are not
                    // filled either.
                    if (astroInfo == null)
                        return;

                    AstrotechData currAstrotechData;
                    bool currUnlock = m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out currAstrotechData);
                    AstrotechData preAstrotechData;
                    var preState = m_iLogic.MoudlePlay.AstrotechLogic.GetPreviousAstrotechData(out preAstrotechData);

                    // The previous stage's cap for this door, or 0 if there is no previous stage
                    // or no entry for the door.
                    var rideDoorLvl = 0;
                    if (preState && preAstrotechData.m_dicNeedMaxLevel != null && preAstrotechData.m_dicNeedMaxLevel.ContainsKey(door.nType))
                    {
                        rideDoorLvl = preAstrotechData.m_dicNeedMaxLevel[door.nType];
                    }

                    var maxLevel = 0;
                    if (currUnlock && currAstrotechData.m_dicNeedMaxLevel != null && currAstrotechData.m_dicNeedMaxLevel.ContainsKey(door.nType))
                    {
                        maxLevel = currAstrotechData.m_dicNeedMaxLevel[door.nType] - rideDoorLvl;
                    }

                    // The shown level is the door level minus the previous cap, e.g. level 25 with
                    // a previous cap of 20 shows 5. Clean empties the shared builder before
                    // appending.
                    m_iDoorLevel.text = StringBuilderEx.Instance
                                    .Clean()
                                    .Append(CTools.GetTextByStrID(90091391))
                                    .Append((door.nLevel - rideDoorLvl).ToString())
                                    .Get();

                }

                if (m_iDoorExp != null)
                {
                    // Shown as current experience over the amount needed at the current level,
                    // e.g. "(120/300)".
                    m_iDoorExp.text = "(" + door.nCurExp + "/" + aEightDoorData.CalCurrExpWithLevel(door.nLevel) + ")";
                }

                if (m_iCurrDoorProp != null)
                {
                    PropertyData propertyDataNode = null;
                    if(AData<PropertyData>.Dict.TryGetValue(aEightDoorData.nPropID, out propertyDataNode))
                    {
                        // Name and value are joined by a full-width colon, and the value is taken
                        // at the door's current level.
                        m_iCurrDoorProp.text = propertyDataNode.clt_show + "：" + aEightDoorData.CalCurrPropValueWithLevel(door.nLevel);
                    }
                }

                if (m_iNextDoorProp != null)
                {
                    var astroInfo = m_iLogic.MoudlePlay.AstrotechLogic.AstrotechInfo;
                    if (astroInfo == null)
                        return;
                    AstrotechData currAstrotechData;
                    if (!m_iLogic.MoudlePlay.AstrotechLogic.GetCurrAstrotechData(out currAstrotechData))
                    {
                        return;
                    }

                    // A node absent from the cap table, or no cap table, leaves the next-bonus
                    // text unchanged.
                    if (currAstrotechData.m_dicNeedMaxLevel != null && currAstrotechData.m_dicNeedMaxLevel.ContainsKey(door.nType))
                    {
                        // At or above the current stage's cap, the capped text is shown. Otherwise
                        // the value for the next level is shown if that level index exists in the
                        // addition table, else empty text, e.g. cap 30 and level 10 with 31
                        // entries shows the level 11 value.
                        if (door.nLevel >= currAstrotechData.m_dicNeedMaxLevel[door.nType])
                        {
                            m_iNextDoorProp.text = CTools.GetTextByStrID(90161918);
                        }
                        else if(door.nLevel + 1 < aEightDoorData.m_arrPropAddition.Length)
                        {
                            m_iNextDoorProp.text = CTools.GetTextByStrID(90192641, aEightDoorData.CalCurrPropValueWithLevel(door.nLevel + 1));
                        }
                        else
                        {
                            m_iNextDoorProp.text = string.Empty;
                        }
                    }
                }
            }
        }

    }
}
