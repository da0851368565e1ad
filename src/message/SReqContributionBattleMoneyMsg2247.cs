/*
 * Holds two required integers, cbtionPointn and result, under protobuf tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqContributionBattleMoneyMsg2247")]
  public partial class SReqContributionBattleMoneyMsg2247 : global::ProtoBuf.IExtensible
  {
    public SReqContributionBattleMoneyMsg2247() {}
    
    /// <summary>
    /// The contract name stays cbtionPointn as given in the Name argument, so renaming the property
    /// alone does not change it; only the tag number 1 identifies the field in the binary stream.
    /// </summary>
    private int _cbtionPointn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cbtionPointn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cbtionPointn
    {
      get { return _cbtionPointn; }
      set { _cbtionPointn = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
