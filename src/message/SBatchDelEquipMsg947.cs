/*
 * Defines a protobuf-net message that wraps a repeated list of BatchDelEquipInfo entries. Each
 * entry carries a required integer and a required string, plus an optional integer. The outer
 * message writes each entry as a length-delimited field 1 item, and the serializer builds inner
 * entries through their public properties. Both classes keep unknown fields in their own extension
 * objects.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBatchDelEquipMsg947")]
public partial class SBatchDelEquipMsg947 : global::ProtoBuf.IExtensible {  
  private readonly List<BatchDelEquipInfo> _delEquipInfo = new List<BatchDelEquipInfo>();
  /// <summary>
  /// The list has no setter, so deserialized entries are added to this instance. An empty list
  /// produces an empty payload.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, Name=@"delEquipInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public List<BatchDelEquipInfo> delEquipInfo {
    get { return _delEquipInfo; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BatchDelEquipInfo")]
public partial class BatchDelEquipInfo : global::ProtoBuf.IExtensible {

  private int _itemModelId;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int itemModelId {
    get { return _itemModelId; }
    set { _itemModelId = value; }
  }
  private string _equipId;
  /// <summary>
  /// This required string starts as null, because no initializer is given.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public string equipId {
    get { return _equipId; }
    set { _equipId = value; }
  }
  private int _bagType;
  /// <summary>
  /// Optional with a zero default, so a bagType of 0 is omitted on write and reads back as 0 when
  /// absent.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int bagType {
    get { return _bagType; }
    set { _bagType = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// The entry has its own extension store, separate from the outer message's, so unknown fields
  /// inside an entry stay with that entry.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
#endregion

}
