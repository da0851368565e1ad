/*
 * Defines a protobuf-net message with a required mirrorId and a repeated list of integer role ids.
 * Unknown fields are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartMirrorInstanceMsg963")]
public partial class CStartMirrorInstanceMsg963 : global::ProtoBuf.IExtensible {

  private int _mirrorId;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int mirrorId {
    get { return _mirrorId; }
    set { _mirrorId = value; }
  }
    
  private readonly List<int> _helpRoleIds = new List<int>();
  /// <summary>
  /// IsPacked is not set, so each id is written as its own varint entry. The list has no setter,
  /// and deserialized ids are added to the existing instance; an empty list writes nothing.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, Name=@"helpRoleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public List<int> helpRoleIds {
    get { return _helpRoleIds; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
#endregion

}
