/*
 * Holds the object's attachment points as type-and-object pairs and returns all objects registered
 * under a requested type. GetAttachmentsByType refills and returns one list owned by the
 * component, so each call overwrites the result of the previous call.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

using RENLABEX.Engine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    public class Attachment : AttachmentBase
    {
        [Serializable]
        public class AttachmentInfo
        {
            public GameObject iObj = null;

            public TAttachmentType eType = TAttachmentType.GoBeAscribe;

            public AttachmentInfo(TAttachmentType _type, GameObject _obj)
            {
                eType = _type;
                iObj = _obj;
            }

        }


        public AttachmentInfo[] arrAttachments = null;

        [NonSerialized]
        private TAttachmentType m_AttachType;

        [NonSerialized]
        private List<GameObject> ltAttachmentsByType = new List<GameObject>();
    
        /// <summary>
        /// Returns null when no array is set. Null entries are skipped, but an entry whose object
        /// is null is still added.
        /// </summary>
        public override List<GameObject> GetAttachmentsByType(TAttachmentType eType)
        {
            if (arrAttachments == null)
            {
                return null;
            }

            m_AttachType = eType;

            ltAttachmentsByType.Clear();

            for (int i = 0; i < arrAttachments.Length; ++i)
            {
                AttachmentInfo info = arrAttachments[i];

                if (info == null)
                {
                    continue;
                }

                if (info.eType == m_AttachType)
                {
                    ltAttachmentsByType.Add(info.iObj);
                }
            }

            return ltAttachmentsByType;
        }

    }
}
