/*
 * Extends the attachment-point component with one inspector flag, BeBindToFashion, which defaults
 * to false.
 */
using RENLABEX.Game;
using RENLABEX.Engine;
using UnityEngine;

/*
 * 插入其他模型到附加点部分
 */
public class AssignToAttachmentBaseEx : AssignToAttachmentBase
{
    [Header("是时装特效组件一定要勾选！")]
    public bool BeBindToFashion = false;

}
