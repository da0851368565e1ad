/*
 * Protobuf-net contract with two required int32 fields, index at tag 1 and type at tag 2, both
 * written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAccumulativeRechageRewardMsg1651")]
  public partial class CAccumulativeRechageRewardMsg1651 : global::ProtoBuf.IExtensible
  {
    public CAccumulativeRechageRewardMsg1651() {}
    
    /// <summary>
    /// The class places no range limits on index; any int32, including a negative value, is
    /// accepted here and sent unchanged.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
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
