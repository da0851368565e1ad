/*
 * Describes entry into an instance as five required ints in a protobuf-net contract: instance id,
 * two remaining-time values, state and type. Because each is required, a serialized message
 * carries all five, even those at 0, in tag order 1 to 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BEnterInstanceMsg421")]
  public partial class BEnterInstanceMsg421 : global::ProtoBuf.IExtensible
  {
    public BEnterInstanceMsg421() {}
    
    private int _instanceId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }
    private int _remainInvadeTime;
    /// <summary>
    /// remainInvadeTime and remainTime are plain ints with no unit in the contract, so sender and
    /// reader must agree on it; a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remainInvadeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainInvadeTime
    {
      get { return _remainInvadeTime; }
      set { _remainInvadeTime = value; }
    }
    private int _remainTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainTime
    {
      get { return _remainTime; }
      set { _remainTime = value; }
    }
    private int _state;
    /// <summary>
    /// state takes any int under tag 4; the contract sets no range, so the reading code decides
    /// what each value means.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
