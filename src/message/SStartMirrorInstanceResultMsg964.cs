/*
 * Defines a protobuf-net message with one required boolean, result. It is always written, so false
 * appears on the wire explicitly. Extra fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStartMirrorInstanceResultMsg964")]
public partial class SStartMirrorInstanceResultMsg964 : global::ProtoBuf.IExtensible {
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
