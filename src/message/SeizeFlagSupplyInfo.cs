/*
 * Pairs two required integers at tags 1 and 2 as one element of the supply list in
 * SeizeFlagBattleInfo.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SeizeFlagSupplyInfo")]
  public partial class SeizeFlagSupplyInfo : global::ProtoBuf.IExtensible
  {
    public SeizeFlagSupplyInfo() {}
    
    /// <summary>
    /// Both members are required, so each instance writes two tag/varint pairs even when the values
    /// are zero; a zero index is 0x08 0x00.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _supplyId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"supplyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int supplyId
    {
      get { return _supplyId; }
      set { _supplyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
