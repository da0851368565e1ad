/*
 * Defines a protobuf-net message with one required boolean, result, as field 1. It is always
 * written, so false is sent explicitly. Extra fields are held by the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRefreshMirrorInstanceResultMsg960")]
public partial class SRefreshMirrorInstanceResultMsg960 : global::ProtoBuf.IExtensible {
  private bool _result;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool result {
    get { return _result; }
    set { _result = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
