/*
 * Defines a protobuf-net message with no declared fields, so it serializes to an empty payload.
 * Any fields that arrive are kept by the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRefreshMirrorInstanceMsg959")]
public partial class CRefreshMirrorInstanceMsg959 : global::ProtoBuf.IExtensible {
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
