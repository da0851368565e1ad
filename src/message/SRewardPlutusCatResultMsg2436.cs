/*
 * Carries a bool outcome and an int id through protobuf-net; both fields are required, so each is
 * written on every serialization even when it holds false or zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRewardPlutusCatResultMsg2436")]
  public partial class SRewardPlutusCatResultMsg2436 : global::ProtoBuf.IExtensible
  {
    public SRewardPlutusCatResultMsg2436() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _rewardId;
    /// <summary>
    /// TwosComplement writes plain varints: an id of 300 takes two bytes, but any negative id takes
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
