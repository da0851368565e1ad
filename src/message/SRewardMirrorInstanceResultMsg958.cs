/*
 * Defines a protobuf-net message with a required integer and a required boolean, followed by three
 * optional integers. The required fields are always written. The optional ones are skipped when
 * they are 0, and they read back as 0 when absent. Unknown fields go to the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRewardMirrorInstanceResultMsg958")]
public partial class SRewardMirrorInstanceResultMsg958 : global::ProtoBuf.IExtensible {

  private int _rewardType;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int rewardType {
    get { return _rewardType; }
    set { _rewardType = value; }
  }
  private bool _result;
  /// <summary>
  /// This is required, so a false result is sent explicitly rather than left out.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
  public bool result {
    get { return _result; }
    set { _result = value; }
  }
  private int _rewardMirrorId;
  /// <summary>
  /// Fields 3 to 5 are optional with zero defaults, so a receiver cannot tell a 0 that was sent
  /// from one that was omitted.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewardMirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int rewardMirrorId {
    get { return _rewardMirrorId; }
    set { _rewardMirrorId = value; }
  }
  private int _dayRewardId;
  [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dayRewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int dayRewardId {
    get { return _dayRewardId; }
    set { _dayRewardId = value; }
  }
  private int _dayRewardState;
  [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"dayRewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int dayRewardState {
    get { return _dayRewardState; }
    set { _dayRewardState = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
#endregion

}
