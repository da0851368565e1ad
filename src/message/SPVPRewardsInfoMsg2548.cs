/*
 * Carries a required integer grouptype (field 1), a repeated list of pvpRewardsInfo sub-messages
 * (field 2) and a required integer rewardType (field 3) for protobuf-net. The two integers are
 * always written, even when zero. The list sits between them in tag order, but decoding matches
 * fields by tag, so declaration order has no effect on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPVPRewardsInfoMsg2548")]
  public partial class SPVPRewardsInfoMsg2548 : global::ProtoBuf.IExtensible
  {
    public SPVPRewardsInfoMsg2548() {}
    
    private int _grouptype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"grouptype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grouptype
    {
      get { return _grouptype; }
      set { _grouptype = value; }
    }
    /// <summary>
    /// Allocated with the instance and never replaced, so a response with no reward entries decodes
    /// to an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<pvpRewardsInfo> _pvpRewardsInfo = new global::System.Collections.Generic.List<pvpRewardsInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"pvpRewardsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<pvpRewardsInfo> pvpRewardsInfo
    {
      get { return _pvpRewardsInfo; }
    }
  
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
