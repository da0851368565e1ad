/*
 * Carries a required bool answerFlag, two required ints gift and phoneType, and two required longs
 * remainLifeCycle and remainTime, at tags 1 to 5. All five are always serialized, and the class
 * keeps no relation between the two long values.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendPhoneSellGiftMsg1522")]
  public partial class SSendPhoneSellGiftMsg1522 : global::ProtoBuf.IExtensible
  {
    public SSendPhoneSellGiftMsg1522() {}
    
    private bool _answerFlag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"answerFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool answerFlag
    {
      get { return _answerFlag; }
      set { _answerFlag = value; }
    }
    private int _gift;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gift
    {
      get { return _gift; }
      set { _gift = value; }
    }
    private int _phoneType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"phoneType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int phoneType
    {
      get { return _phoneType; }
      set { _phoneType = value; }
    }
    /// <summary>
    /// A long rather than an int, so values above 2,147,483,647 fit.
    /// </summary>
    private long _remainLifeCycle;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remainLifeCycle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainLifeCycle
    {
      get { return _remainLifeCycle; }
      set { _remainLifeCycle = value; }
    }
    /// <summary>
    /// Also a long varint, at tag 5; 0 is still written because the field is required.
    /// </summary>
    private long _remainTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainTime
    {
      get { return _remainTime; }
      set { _remainTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
