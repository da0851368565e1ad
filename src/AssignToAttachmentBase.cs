/*
 * Abstract base storing an attachment type, Feet by default, and a bind flag.
 */
using UnityEngine;

public abstract class AssignToAttachmentBase : MonoBehaviour
{
    public TAttachmentType EToAttachmentType = TAttachmentType.Feet;

    //要把武器绑在人身上请勾选      
    [Header("要绑在人身上请勾选！")]
    public bool BeBindAttachment = true;
}
