/*
 * Defines a protobuf-net message with four required fields and several optional ones, plus a
 * repeated list of strings. Required fields 1 to 4 are always written. Optional fields equal to
 * their declared defaults are skipped. Field number 6 is not declared, so a payload that carries
 * it ends up in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BInstanceRefRecordMsg945")]
public partial class BInstanceRefRecordMsg945 : global::ProtoBuf.IExtensible {

  private string _recordId;
  /// <summary>
  /// This string starts as null, unlike the optional strings below, which start empty.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"recordId", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public string recordId {
    get { return _recordId; }
    set { _recordId = value; }
  }
  private int _instanceGroupId;
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instanceGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int instanceGroupId {
    get { return _instanceGroupId; }
    set { _instanceGroupId = value; }
  }
  private int _recordType;
  [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"recordType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int recordType {
    get { return _recordType; }
    set { _recordType = value; }
  }
  private string _leaderName;
  [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public string leaderName {
    get { return _leaderName; }
    set { _leaderName = value; }
  }
  /// <summary>
  /// The field starts as an empty string to match its DefaultValue, so an unset name is not written
  /// and a missing field reads back empty rather than null.
  /// </summary>
  private string _leaderUnionName = "";
  [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leaderUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue("")]
  public string leaderUnionName {
    get { return _leaderUnionName; }
    set { _leaderUnionName = value; }
  }
    
  private readonly List<string> _memberName = new List<string>();
  /// <summary>
  /// This is a repeated field with no setter, so deserializing adds entries to the existing list.
  /// Reusing an instance keeps its old names, because entries are added rather than replaced.
  /// </summary>
  [global::ProtoBuf.ProtoMember(7, Name=@"memberName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public List<string> memberName {
    get { return _memberName; }
  }

  private int _useTime;
  /// <summary>
  /// Both this field and refTime are optional integers, so a zero value is omitted on write and a
  /// missing field reads back as 0.
  /// </summary>
  [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"useTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int useTime {
    get { return _useTime; }
    set { _useTime = value; }
  }
  private int _refTime;
  [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"refTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int refTime {
    get { return _refTime; }
    set { _refTime = value; }
  }
  private string _bossName = "";
  /// <summary>
  /// This works like leaderUnionName: it starts empty to match the default, so it is sent only when
  /// it holds text.
  /// </summary>
  [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"bossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
  [global::System.ComponentModel.DefaultValue("")]
  public string bossName {
    get { return _bossName; }
    set { _bossName = value; }
  }
  private int _instanceId;
  /// <summary>
  /// Field 11 is optional and numbered after a gap-free run from 7, so readers that skip it still
  /// parse the rest.
  /// </summary>
  [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int instanceId {
    get { return _instanceId; }
    set { _instanceId = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  /// <summary>
  /// Holds undeclared fields, such as a field 6, so they are kept when the message is
  /// re-serialized.
  /// </summary>
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
#endregion

}
