/*
 * Defines two protobuf-net messages: DragonGroupHelper, which describes one role, and
 * SDragonGroupHelpListMsg962, which pairs a required mirrorId with a repeated list of those
 * helpers and an optional group name. Each helper is written as a length-delimited field 2 entry
 * of the outer message and decoded through its public properties. Every helper field is required
 * except unionName, so it is always written even when zero or false. Both classes keep
 * unrecognized fields in separate extension objects.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupHelper")]
public partial class DragonGroupHelper : global::ProtoBuf.IExtensible {  
  private int _roleId;
  /// <summary>
  /// Fields 1 to 8 are required integers or strings and are always written; the integers use varint
  /// encoding.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int roleId {
    get { return _roleId; }
    set { _roleId = value; }
  }
  private int _level;
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int level {
    get { return _level; }
    set { _level = value; }
  }
  private int _peakLevel;
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int peakLevel {
    get { return _peakLevel; }
    set { _peakLevel = value; }
  }
  private string _name;
  /// <summary>
  /// This required string starts as null, unlike unionName below, which starts empty.
  /// </summary>
  [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public string name {
    get { return _name; }
    set { _name = value; }
  }
  private int _campId;
  [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int campId {
    get { return _campId; }
    set { _campId = value; }
  }
  private int _sex;
  [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int sex {
    get { return _sex; }
    set { _sex = value; }
  }
  private int _carrer;
  /// <summary>
  /// The name carrer is the wire name, and a sender and receiver must match it exactly.
  /// </summary>
  [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"carrer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int carrer {
    get { return _carrer; }
    set { _carrer = value; }
  }
  private int _battlePower;
  [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int battlePower {
    get { return _battlePower; }
    set { _battlePower = value; }
  }
  private string _unionName = "";
  /// <summary>
  /// This is the only optional helper field. It starts empty to match its default, so an empty
  /// union name is not written.
  /// </summary>
  [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue("")]
  public string unionName {
    get { return _unionName; }
    set { _unionName = value; }
  }
  private bool _isDragonLeader;
  /// <summary>
  /// This is a required boolean numbered after the optional field 9, so false is still written
  /// explicitly.
  /// </summary>
  [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"isDragonLeader", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool isDragonLeader {
    get { return _isDragonLeader; }
    set { _isDragonLeader = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// This extension store belongs to each helper, so unknown fields stay attached to that
  /// individual entry.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupHelpListMsg962")]
public partial class SDragonGroupHelpListMsg962 : global::ProtoBuf.IExtensible {
  private int _mirrorId;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int mirrorId {
    get { return _mirrorId; }
    set { _mirrorId = value; }
  }
    
  private readonly List<DragonGroupHelper> _roleHelper = new List<DragonGroupHelper>();
  /// <summary>
  /// The list has no setter, so decoded helpers are added to this instance in wire order. An empty
  /// list writes nothing.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, Name=@"roleHelper", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public List<DragonGroupHelper> roleHelper {
    get { return _roleHelper; }
  }

  private string _groupName = "";
  /// <summary>
  /// An optional string that starts empty, so it is sent only when it holds text.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"groupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue("")]
  public string groupName {
    get { return _groupName; }
    set { _groupName = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
