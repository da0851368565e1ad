/*
 * Carries seven required ints for protobuf-net, numbered 1 to 7 in alphabetical order of their
 * names; each is written on every serialization, so the encoded size is never below fourteen
 * bytes: one tag byte and at least one value byte per field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleExpInitMsg680")]
  public partial class SRoleExpInitMsg680 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Instances start with every field at zero before the serializer applies any input.
    /// </summary>
    public SRoleExpInitMsg680() {}
    
    /// <summary>
    /// Declared int, so the largest value carried is 2,147,483,647.
    /// </summary>
    private int _currDoubleExpLimit;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currDoubleExpLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currDoubleExpLimit
    {
      get { return _currDoubleExpLimit; }
      set { _currDoubleExpLimit = value; }
    }
    private int _doubleExp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"doubleExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int doubleExp
    {
      get { return _doubleExp; }
      set { _doubleExp = value; }
    }
    /// <summary>
    /// Each int costs one to five bytes when non-negative, e.g. 1,000,000 takes three, while a
    /// negative value always takes ten.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _expState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"expState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expState
    {
      get { return _expState; }
      set { _expState = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _peakExp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"peakExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakExp
    {
      get { return _peakExp; }
      set { _peakExp = value; }
    }
    private int _peakLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int peakLevel
    {
      get { return _peakLevel; }
      set { _peakLevel = value; }
    }
    /// <summary>
    /// Holds fields a peer sends under numbers beyond 7, so re-serializing this object writes them
    /// back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
