/*
 * Holds one reward's id and state as two required ints. The contract name keeps the lowercase type
 * name, and that is the name peers see.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"pvpRewardsInfo")]
  public partial class pvpRewardsInfo : global::ProtoBuf.IExtensible
  {
    public pvpRewardsInfo() {}
    
    /// <summary>
    /// The id is written even when it is 0. Nothing checks it against a reward table.
    /// </summary>
    private int _rewardId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardId
    {
      get { return _rewardId; }
      set { _rewardId = value; }
    }
    /// <summary>
    /// Any int is stored as the state. The code gives particular values no meaning.
    /// </summary>
    private int _rewardState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
