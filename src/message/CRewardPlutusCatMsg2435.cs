/*
 * Protobuf-net request contract holding one int, rewardId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRewardPlutusCatMsg2435")]
  public partial class CRewardPlutusCatMsg2435 : global::ProtoBuf.IExtensible
  {
    public CRewardPlutusCatMsg2435() {}
    
    private int _rewardId;
    /// <summary>
    /// Required, so rewardId is always written, 0 included. Twos-complement varint encoding makes 0
    /// to 127 one byte and negatives ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
