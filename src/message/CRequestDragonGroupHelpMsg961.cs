/*
 * Defines a protobuf-net message with one required integer, mirrorId, as field 1. It is always
 * written, zero included. Extra fields that arrive are held in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestDragonGroupHelpMsg961")]
public partial class CRequestDragonGroupHelpMsg961 : global::ProtoBuf.IExtensible {
  private int _mirrorId;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int mirrorId {
    get { return _mirrorId; }
    set { _mirrorId = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
