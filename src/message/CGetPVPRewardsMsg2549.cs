/*
 * Carries two required integers, rewardId in field 1 and rewardType in field 2, in the
 * protobuf-net contract CGetPVPRewardsMsg2549; unknown incoming fields go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetPVPRewardsMsg2549")]
  public partial class CGetPVPRewardsMsg2549 : global::ProtoBuf.IExtensible
  {
    public CGetPVPRewardsMsg2549() {}
    
    /// <summary>
    /// Required, so it is sent even when zero. Its tag 1 comes before rewardType's tag 2 and
    /// matches the alphabetical order of the names.
    /// </summary>
    private int _rewardId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    /// <summary>
    /// Encoded on its own as a varint, so setting rewardType has no effect on rewardId. A type of
    /// -1 costs ten bytes after the tag.
    /// </summary>
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
