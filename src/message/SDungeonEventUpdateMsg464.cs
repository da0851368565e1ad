/*
 * Defines a protobuf message of three required fields: an int nodeId, a nested DungeonEventInfo at
 * tag 2 and an int undateType at tag 3. All three are written on every serialization, and the
 * nested object goes out as a length-delimited sub-message.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonEventUpdateMsg464")]
  public class SDungeonEventUpdateMsg464 : global::ProtoBuf.IExtensible
  {
    public SDungeonEventUpdateMsg464() {}
    
    private int _nodeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nodeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nodeId
    {
      get { return _nodeId; }
      set { _nodeId = value; }
    }
    private DungeonEventInfo _eventInfo;
    /// <summary>
    /// Required nested object; its inner bytes follow the DungeonEventInfo contract.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eventInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DungeonEventInfo eventInfo
    {
      get { return _eventInfo; }
      set { _eventInfo = value; }
    }
    private int _undateType;
    /// <summary>
    /// Only tag number 3 reaches the binary wire; the Name string does not, so renaming the
    /// property leaves the encoded bytes unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"undateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int undateType
    {
      get { return _undateType; }
      set { _undateType = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
