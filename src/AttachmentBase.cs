/*
 * Abstract base whose attachment lookup by type returns null unless overridden.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class AttachmentBase : MonoBehaviour
{
    public virtual List<GameObject> GetAttachmentsByType(TAttachmentType eType)
    {
        return null;
    }
}
