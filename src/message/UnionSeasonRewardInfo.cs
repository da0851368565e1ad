/*
 * Describes one reward entry as three required ints under tags 1 to 3. Each is written even when
 * zero, and none is checked against a range.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionSeasonRewardInfo")]
  public partial class UnionSeasonRewardInfo : global::ProtoBuf.IExtensible
  {
    public UnionSeasonRewardInfo() {}
    
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    /// <summary>
    /// Any int is accepted as the state. The code names no meaning for particular values.
    /// </summary>
    private int _rewardState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    /// <summary>
    /// An index has no bounds check here. A value past the end of any list it is used with is
    /// caught, if at all, by the caller.
    /// </summary>
    private int _rewardIndex;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardIndex
    {
      get { return _rewardIndex; }
      set { _rewardIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
