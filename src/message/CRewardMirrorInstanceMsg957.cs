/*
 * Defines a protobuf-net message with a required integer, rewardType, and an optional integer,
 * rewardMirrorId. Both are encoded as varints. Undeclared fields are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRewardMirrorInstanceMsg957")]
public partial class CRewardMirrorInstanceMsg957 : global::ProtoBuf.IExtensible {
  private int _rewardType;
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int rewardType {
    get { return _rewardType; }
    set { _rewardType = value; }
  }
  private int _rewardMirrorId;
  /// <summary>
  /// Optional with a zero default, so a value of 0 is not sent and a missing field reads back as 0.
  /// A receiver therefore cannot tell an explicit 0 from an absent field.
  /// </summary>
  [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rewardMirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  [global::System.ComponentModel.DefaultValue(default(int))]
  public int rewardMirrorId {
    get { return _rewardMirrorId; }
    set { _rewardMirrorId = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}

#endregion

}
