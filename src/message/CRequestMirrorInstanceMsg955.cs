/*
 * Defines a protobuf-net message with no declared fields, so its encoded form is empty. Unknown
 * incoming fields are kept by the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMirrorInstanceMsg955")]
public partial class CRequestMirrorInstanceMsg955 : global::ProtoBuf.IExtensible {
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
