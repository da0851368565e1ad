/*
 * Defines a protobuf-net message with no declared fields, so it encodes to an empty payload. The
 * extension object keeps any fields received.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChangeSceneOkResultMsg954")]
public partial class SChangeSceneOkResultMsg954 : global::ProtoBuf.IExtensible {
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
