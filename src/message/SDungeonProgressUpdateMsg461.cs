/*
 * Defines a protobuf message with a required dungeonId, a required currProgressPoint and a
 * repeated list of DungeonScoreEventInfo entries under tag 3. Each list entry becomes its own
 * length-delimited sub-message, and an empty list writes nothing, leaving only the two ints.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonProgressUpdateMsg461")]
  public class SDungeonProgressUpdateMsg461 : global::ProtoBuf.IExtensible
  {
    public SDungeonProgressUpdateMsg461() {}
    
    private int _dungeonId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dungeonId
    {
      get { return _dungeonId; }
      set { _dungeonId = value; }
    }
    private int _currProgressPoint;
    /// <summary>
    /// Required, so it is written even when 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currProgressPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currProgressPoint
    {
      get { return _currProgressPoint; }
      set { _currProgressPoint = value; }
    }
    private readonly global::System.Collections.Generic.List<DungeonScoreEventInfo> _scoreEvents = new global::System.Collections.Generic.List<DungeonScoreEventInfo>();
    /// <summary>
    /// Created at construction and exposed without a setter, so protobuf-net adds decoded entries
    /// to this list. Deserializing into an already filled instance keeps the old entries ahead of
    /// the new ones.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"scoreEvents", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DungeonScoreEventInfo> scoreEvents
    {
      get { return _scoreEvents; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
