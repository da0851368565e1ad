/*
 * Carries four required ints at tags 1 to 4, making up the record that TeamTargetInfo nests at its
 * tag 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamInstanceInfo")]
  public partial class TeamInstanceInfo : global::ProtoBuf.IExtensible
  {
    public TeamInstanceInfo() {}
    
    private int _instanceModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceModelId
    {
      get { return _instanceModelId; }
      set { _instanceModelId = value; }
    }
    /// <summary>
    /// Like the other ints here it is a two's-complement varint. For example, 300 encodes as the
    /// two bytes 0xAC 0x02, while -1 takes ten bytes.
    /// </summary>
    private int _matchLastTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"matchLastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int matchLastTime
    {
      get { return _matchLastTime; }
      set { _matchLastTime = value; }
    }
    private int _remainEnterTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainEnterTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainEnterTime
    {
      get { return _remainEnterTime; }
      set { _remainEnterTime = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holds fields with undeclared tags so they survive a read and write; it stays null until
    /// protobuf-net asks for it with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
