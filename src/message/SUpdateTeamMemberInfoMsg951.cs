/*
 * Defines a protobuf-net message whose only field is a required nested TeamMemberInfo message,
 * encoded length-delimited as field 1. Unknown fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateTeamMemberInfoMsg951")]
public partial class SUpdateTeamMemberInfoMsg951 : global::ProtoBuf.IExtensible {
  private TeamMemberInfo _teamMembers;
  /// <summary>
  /// The reference starts as null and holds a single nested message, not a list.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamMembers", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public TeamMemberInfo teamMembers {
    get { return _teamMembers; }
    set { _teamMembers = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
