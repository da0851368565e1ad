/*
 * Protobuf-net contract holding two required integers, interestId and levelUpTimes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInterestLevelUpMsg660")]
  public partial class CInterestLevelUpMsg660 : global::ProtoBuf.IExtensible
  {
    public CInterestLevelUpMsg660() {}
    
    /// <summary>
    /// Tag 1 varint; because it is required, it is present even when 0.
    /// </summary>
    private int _interestId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"interestId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interestId
    {
      get { return _interestId; }
      set { _interestId = value; }
    }
    /// <summary>
    /// Tag 2 uses key byte 10; levelUpTimes is not bounded here, so 0 or a negative count is sent
    /// as set, a negative one taking ten bytes.
    /// </summary>
    private int _levelUpTimes;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"levelUpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelUpTimes
    {
      get { return _levelUpTimes; }
      set { _levelUpTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
