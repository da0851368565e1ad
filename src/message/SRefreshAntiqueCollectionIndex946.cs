/*
 * Defines a protobuf-net message whose only field is a required nested AntiqueCollectionIndexInfo
 * message, written length-delimited as field 1. Unknown fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRefreshAntiqueCollectionIndex946")]
public partial class SRefreshAntiqueCollectionIndex946 : global::ProtoBuf.IExtensible {
  private AntiqueCollectionIndexInfo _indexInfo;
  /// <summary>
  /// The reference starts as null and stays null until it is assigned or read from the wire.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"indexInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public AntiqueCollectionIndexInfo indexInfo {
    get { return _indexInfo; }
    set { _indexInfo = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
