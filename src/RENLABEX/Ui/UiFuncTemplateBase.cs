/*
 * Base for function-template windows. Open expects Paras to hold a system template id and a
 * function template id, looks up the FuncTemplateData for the function id, and registers its UI
 * paths before the base open. Paths tagged as main UI become UI resources, and paths tagged as
 * component UI become panel resources. Any failure logs an error and returns without opening, and
 * subclasses read FuncTemplateDat only after this has run.
 */
using UnityEngine;

using LiteCommon;
using LiteExtra;

using message;

using RENLABEX.Data;
using RENLABEX.Game;

namespace RENLABEX.Ui
{
    public class UiFuncTemplateBase : UiFrameViewLogic
    {
        /// <summary>
        /// Both ids stay -1 until Open reads Paras.
        /// </summary>
        int m_nFuncTemplateId = -1;
        int m_nSystemTemplateId = -1;

        public int SystemTemplateID
        {
            get
            {
                return m_nSystemTemplateId;
            }
        }
        public int FuncTemplateID
        {
            get
            {
                return m_nFuncTemplateId;
            }
        }

        //功能模版数据
        FuncTemplateData m_iFuncTemplateData;
        public FuncTemplateData FuncTemplateDat 
        {
            get 
            {
                return m_iFuncTemplateData;
            }
        }


        public override void Open()
        {

            // Paras must hold exactly two boxed ints, system id first; any other element type
            // makes the casts throw.
            if (null == Paras || Paras.Length != 2)
            {
                BLog.E("open funcTemplateUI fail: paras error!!!");
                return;
            }
            m_nSystemTemplateId = (int)Paras[0];
            m_nFuncTemplateId = (int)Paras[1];

            // Cleared first so that a failed lookup leaves null instead of the previous window's
            // data.
            m_iFuncTemplateData = null;
            AData<FuncTemplateData>.Dict.TryGetValue( m_nFuncTemplateId,out m_iFuncTemplateData);

            if (null == m_iFuncTemplateData)
            {
                BLog.E("load functionTemplateData fail with id: " + m_nFuncTemplateId);
                return;
            }

                   
            if(null == m_iFuncTemplateData.arrUiPath || m_iFuncTemplateData.arrUiPath.Length==0)
            {
                // Data with no UI paths counts as missing, so FuncTemplateDat is null after this
                // failure too.
                m_iFuncTemplateData = null;
                BLog.E("functionTemplateData has no uipath or null, with id: " + m_nFuncTemplateId);
                return;
            }

            // Entries with any other nID are not registered here; subclasses still read them by
            // index after base.Open.
            for (int i = 0; i < m_iFuncTemplateData.arrUiPath.Length; ++i)
            {
                if (m_iFuncTemplateData.arrUiPath[i].nID == (int)E_TemplateUiEnum.EMainUiData)
                {
                    AddNeedResources(m_iFuncTemplateData.arrUiPath[i].strValue, TUiResourceType.EUi);
                }
                else if (m_iFuncTemplateData.arrUiPath[i].nID == (int)E_TemplateUiEnum.EComponentUiData)
                {
                    AddNeedResources(m_iFuncTemplateData.arrUiPath[i].strValue, TUiResourceType.EPanel);
                }
            }
            base.Open();  
        }
    }
}
