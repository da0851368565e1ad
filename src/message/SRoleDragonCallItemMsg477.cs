/*
 * Defines a protobuf message of two required ints, callItemId at tag 1 and callItemNum at tag 2,
 * each written as a varint on every serialization.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleDragonCallItemMsg477")]
  public class SRoleDragonCallItemMsg477 : global::ProtoBuf.IExtensible
  {
    public SRoleDragonCallItemMsg477() {}
    
    private int _callItemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"callItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int callItemId
    {
      get { return _callItemId; }
      set { _callItemId = value; }
    }
    private int _callItemNum;
    /// <summary>
    /// Written even when 0 because it is required; a negative value would encode to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"callItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int callItemNum
    {
      get { return _callItemNum; }
      set { _callItemNum = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
