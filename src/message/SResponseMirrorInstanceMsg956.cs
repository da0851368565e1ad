/*
 * Defines a protobuf-net message with five required integers and a repeated integer list. The
 * required fields are always written as varints, zero included. The list is written one varint
 * entry per element. Unknown incoming fields are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
#region Messages

[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMirrorInstanceMsg956")]
public partial class SResponseMirrorInstanceMsg956 : global::ProtoBuf.IExtensible {

  private int _maxOpenMirrorId;
  /// <summary>
  /// This field is required together with fields 2, 4, 5 and 6. Because they are always written, a
  /// receiver sees explicit zeros rather than absent fields.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"maxOpenMirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int maxOpenMirrorId {
    get { return _maxOpenMirrorId; }
    set { _maxOpenMirrorId = value; }
  }
  private int _currMirrorId;
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currMirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int currMirrorId {
    get { return _currMirrorId; }
    set { _currMirrorId = value; }
  }
    
  private readonly List<int> _canRewardMirrorIds = new List<int>();
  /// <summary>
  /// The list is not packed, so each id becomes its own field 3 varint. Deserializing adds ids to
  /// this existing list, and an empty list writes nothing.
  /// </summary>
  [global::ProtoBuf.ProtoMember(3, Name=@"canRewardMirrorIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public List<int> canRewardMirrorIds {
    get { return _canRewardMirrorIds; }
  }

  private int _dayRewardId;
  [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"dayRewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int dayRewardId {
    get { return _dayRewardId; }
    set { _dayRewardId = value; }
  }
  private int _dayRewardState;
  [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dayRewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int dayRewardState {
    get { return _dayRewardState; }
    set { _dayRewardState = value; }
  }
  private int _weekRefCount;
  [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"weekRefCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
  public int weekRefCount {
    get { return _weekRefCount; }
    set { _weekRefCount = value; }
  }
  private global::ProtoBuf.IExtension extensionObject;
  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
}
#endregion

}
