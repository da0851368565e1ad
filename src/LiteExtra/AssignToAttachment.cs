/*
 * Adds no members to AssignToAttachmentBase; AniEventProxy reads its attachment type and bind flag
 * through the base class.
 */
using UnityEngine;

using RENLABEX.Engine;

using static UnConfuse;

namespace LiteExtra
{
    [UnConfuseAll]
    public class AssignToAttachment : AssignToAttachmentBase
    {

    }

}
