/*
 * Defines a protobuf-net message with three required integers, roleid, isSameServer and teamId.
 * All three are always written as varints, even when zero. Unknown fields are preserved in the
 * extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendAppointrRoleInfo953")]
public partial class SSendAppointrRoleInfo953 : global::ProtoBuf.IExtensible {
  private int _roleid;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int roleid {
    get { return _roleid; }
    set { _roleid = value; }
  }
  private int _isSameServer;
  /// <summary>
  /// This is declared as an int rather than a bool, so any integer value can travel in this field.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isSameServer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int isSameServer {
    get { return _isSameServer; }
    set { _isSameServer = value; }
  }
  private int _teamId;
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int teamId {
    get { return _teamId; }
    set { _teamId = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
