/*
 * Defines a one-field protobuf-net message. Its required roleId, field 1, is always written as a
 * varint, even when it is zero. Unknown incoming fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetAppointrRoleInfo952")]
public partial class CGetAppointrRoleInfo952 : global::ProtoBuf.IExtensible {
  private int _roleId;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int roleId {
    get { return _roleId; }
    set { _roleId = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
