/*
 * Reports four required ints at tags 1 to 4: currDoubleExp, doubleExpLimit, result and
 * todayUseDoubleExpTimes. Each is always serialized, so a receiver sees an explicit zero rather
 * than a missing field. The class does not check any relation between the values, such as
 * currDoubleExp staying at or below doubleExpLimit.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseAllDoubleExpResultMsg704")]
  public partial class SUseAllDoubleExpResultMsg704 : global::ProtoBuf.IExtensible
  {
    public SUseAllDoubleExpResultMsg704() {}
    
    private int _currDoubleExp;
    /// <summary>
    /// Encoded as a plain varint, so values from 0 to 127 fit in one byte and negative values take
    /// ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currDoubleExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currDoubleExp
    {
      get { return _currDoubleExp; }
      set { _currDoubleExp = value; }
    }
    private int _doubleExpLimit;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"doubleExpLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int doubleExpLimit
    {
      get { return _doubleExpLimit; }
      set { _doubleExpLimit = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _todayUseDoubleExpTimes;
    /// <summary>
    /// Written even when zero because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"todayUseDoubleExpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayUseDoubleExpTimes
    {
      get { return _todayUseDoubleExpTimes; }
      set { _todayUseDoubleExpTimes = value; }
    }
    /// <summary>
    /// Holds unknown tags read from the stream, created lazily through
    /// Extensible.GetExtensionObject.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
