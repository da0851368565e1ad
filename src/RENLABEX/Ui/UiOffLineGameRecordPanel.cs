/*
 * One row of blessing history, used by both the main window and the record window. SetData picks
 * one of four texts from two flags, whether the record was received and whether it is shown in the
 * main window. It fills in the name and an hours or minutes value, and adds the date only in the
 * full list. A reply button appears only on received rows and sends a bless back to the record's
 * roleId.
 */
using RENLABEX.Data;
using RENLABEX.Game;
using LiteExtra;
using UnityEngine;

namespace RENLABEX.Ui
{
    public class UiOffLineGameRecordPanel : NGUIPanelBase
    {
        [SerializeField]
        [Header("记录Label")]
        public UILabel m_labelDes = null;

        [SerializeField]
        [Header("点击")]
        public GameObject m_objReply = null;

        [SerializeField]
        [Header("点击回复Label")]
        public UILabel m_labelReply = null;

        private COffLineRecordInfo m_info = null;

        public override void Init()
        {
            base.Init();

            ToolsForUI.AddClickEvent(m_objReply, OnClickReply);
        }

        public override void Release()
        {
            // Cleared so a click after release sends nothing.
            m_info = null;

            base.Release();
        }

        public void SetData(COffLineRecordInfo info,bool bIsMainWnd=false)
        {
            m_info = info;
            // With a null record the labels keep whatever they showed before.
            if (m_info == null)
            {
                return;
            }

            // Only a type equal to SelfRecieve counts as received; every other value takes the
            // give branch.
            BlessType type = (BlessType) m_info.type;
            bool bIsRecieve = (type == BlessType.SelfRecieve);
            
            int nTextID = 0;

            if (bIsMainWnd)
            {
                nTextID =bIsRecieve ? 90171353 : 90171362;
            }
            else
            {
                nTextID = bIsRecieve ? 90171355 : 90171356;
            }

            if (m_labelDes!=null)
            {
                string strTime=string.Empty;
                strTime=CTools.ConvertIntDateTime(m_info.blessTime).ToString("yyyy-MM-dd HH:mm:ss");

                // A received record shows give_hangup_time and any other shows get_hangup_time.
                int nTime = bIsRecieve? OffLineGameConfigData.Get().give_hangup_time : OffLineGameConfigData.Get().get_hangup_time;
                
                string strHour = string.Empty;
                // From 60 up, whole hours by integer division, so 90 shows as 1 hour; below 60 the
                // raw value goes into the minutes text.
                if (nTime >= 60)
                {
                    strHour = CTools.GetTextByStrID(90090410, nTime/ 60);//{0}小时
                }
                else
                {
                    strHour = CTools.GetTextByStrID(90090411, nTime);//{0}分钟
                }

                if (bIsMainWnd)
                {
                    m_labelDes.text = CTools.GetTextByStrID(nTextID, m_info.name, strHour); 
                }
                else
                {
                    m_labelDes.text = CTools.GetTextByStrID(nTextID, m_info.name, strTime, strHour);
                }
                
            }
            //是否显示按钮
            CommonDesigner.SetObjectVisable(m_objReply,bIsRecieve);
            // Placed after the label text is set, at the label's x plus its width plus 40, on the
            // same y and z.
            if (bIsRecieve && m_objReply!=null && m_labelDes!=null)
            {
                m_objReply.transform.localPosition = new UnityEngine.Vector3(
                    m_labelDes.width + m_labelDes.transform.localPosition.x+40, 
                    m_labelDes.transform.localPosition.y, 
                    m_labelDes.transform.localPosition.z);
            }

            if (m_labelReply!=null)
            {
                m_labelReply.text = CTools.GetTextByStrID(90171371); //回赠
            }
        }

        private void OnClickReply(GameObject go)
        {
            if (m_info!=null)
            {
                CGameMaster.Instance.MoudlePlay.LogicOffLineGame.SendBlessMsgCheckOpenConfirmWnd(m_info.roleId);
            }
        }


        /// <summary>
        /// Cast from the record's int type field; SelfRecieve is the only value tested here.
        /// </summary>
        public enum BlessType
        {
            None,
            SelfGive =1,
            SelfRecieve =2,
        }
    }
}
