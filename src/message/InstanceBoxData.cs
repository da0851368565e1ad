/*
 * Protobuf-net contract holding four required numbers, tags 1 to 4. The serializer builds it with
 * the parameterless constructor and fills it through the public setters. Any tags it does not
 * recognise go to the extension object, so they survive a re-serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InstanceBoxData")]
  public partial class InstanceBoxData : global::ProtoBuf.IExtensible
  {
    public InstanceBoxData() {}
    
    private int _instanceId;
    /// <summary>
    /// IsRequired makes protobuf-net write this tag even when the value is 0. Peers match fields by
    /// tag number, not by name, so changing the number breaks compatibility.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }
    private long _surplusTime;
    /// <summary>
    /// TwosComplement on a long is a plain varint. For example, 0 takes one byte, while any
    /// negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _rewardStatus;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardStatus
    {
      get { return _rewardStatus; }
      set { _rewardStatus = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
