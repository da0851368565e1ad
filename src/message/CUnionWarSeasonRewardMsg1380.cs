/*
 * Declares a protobuf-net contract holding two required 32-bit integers, rewardIndex as field 1
 * and rewardType as field 2, both written as plain varints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionWarSeasonRewardMsg1380")]
  public partial class CUnionWarSeasonRewardMsg1380 : global::ProtoBuf.IExtensible
  {
    public CUnionWarSeasonRewardMsg1380() {}
    
    private int _rewardIndex;
    /// <summary>
    /// Because the member is required, protobuf-net writes it even when it is 0, so field 1 is
    /// always present in the encoded bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardIndex
    {
      get { return _rewardIndex; }
      set { _rewardIndex = value; }
    }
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
