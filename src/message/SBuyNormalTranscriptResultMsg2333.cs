/*
 * Result of buying entries for a normal transcript: the remaining times, an integer result code
 * and a type, all required.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBuyNormalTranscriptResultMsg2333")]
  public partial class SBuyNormalTranscriptResultMsg2333 : global::ProtoBuf.IExtensible
  {
    public SBuyNormalTranscriptResultMsg2333() {}
    
    private int _lastTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lastTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTimes
    {
      get { return _lastTimes; }
      set { _lastTimes = value; }
    }
    /// <summary>
    /// This result is an int, while several sibling messages use a bool result, so 0 should not be
    /// read as failure without the sender's rule.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Required, so the reader gets the type even when it is 0.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
