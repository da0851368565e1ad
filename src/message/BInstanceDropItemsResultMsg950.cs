/*
 * Defines a protobuf-net message with a required boolean, three optional integers, an optional
 * float and a repeated list of AtInstanceDropItems messages. Field numbers 1 to 6 fix the wire
 * layout. The serializer reads and writes every value through the public properties. The extension
 * object holds any incoming fields this contract does not declare, so they survive a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BInstanceDropItemsResultMsg950")]
public partial class BInstanceDropItemsResultMsg950 : global::ProtoBuf.IExtensible {  
  private bool _result;
  /// <summary>
  /// Required means the serializer always writes this field, even when it is false.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool result {
    get { return _result; }
    set { _result = value; }
  }
  private int _instanceType;
  /// <summary>
  /// Optional with a zero default, so 0 is left off the wire and a missing field reads back as 0.
  /// TwosComplement is a plain varint, so a negative value costs ten bytes.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"instanceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int instanceType {
    get { return _instanceType; }
    set { _instanceType = value; }
  }
    
  /// <summary>
  /// There is no setter, so the deserializer adds decoded elements to this existing list. Each
  /// element is written as its own length-delimited field 3 entry, and an empty list writes
  /// nothing.
  /// </summary>
  private readonly List<AtInstanceDropItems> _items = new List<AtInstanceDropItems>();
  [global::ProtoBuf.ProtoMember(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public List<AtInstanceDropItems> items {
    get { return _items; }
  }

  private int _currCostTime;
  [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currCostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int currCostTime {
    get { return _currCostTime; }
    set { _currCostTime = value; }
  }
  private int _maxCostTime;
  [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"maxCostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int maxCostTime {
    get { return _maxCostTime; }
    set { _maxCostTime = value; }
  }
  private float _passPointValue;
  /// <summary>
  /// FixedSize stores the float as four raw bytes instead of a varint.
  /// </summary>
  [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"passPointValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
  [global::System.ComponentModel.DefaultValue(default(float))]
  public float passPointValue {
    get { return _passPointValue; }
    set { _passPointValue = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// With createIfMissing false, this returns null when no unknown fields were read.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
