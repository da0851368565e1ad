/*
 * Carries one required int, rewardType, as protobuf field 1, and keeps unknown fields in
 * extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPVPRewardsInfoMsg2547")]
  public partial class CPVPRewardsInfoMsg2547 : global::ProtoBuf.IExtensible
  {
    public CPVPRewardsInfoMsg2547() {}
    
    private int _rewardType;
    /// <summary>
    /// Because it is required, rewardType is written even when it is 0. It is a plain varint, so a
    /// negative value takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
