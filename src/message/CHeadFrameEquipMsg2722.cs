/*
 * Protobuf-net contract sending two required integers, headFrameId and type.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CHeadFrameEquipMsg2722")]
  public partial class CHeadFrameEquipMsg2722 : global::ProtoBuf.IExtensible
  {
    public CHeadFrameEquipMsg2722() {}
    
    /// <summary>
    /// Written first under key 08; because it is required, an id of 0 is still emitted rather than
    /// dropped as a default.
    /// </summary>
    private int _headFrameId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int headFrameId
    {
      get { return _headFrameId; }
      set { _headFrameId = value; }
    }
    /// <summary>
    /// Key 10 follows for type, so headFrameId 5 with type 2 encodes as 08 05 10 02.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
