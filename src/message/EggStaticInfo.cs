/*
 * Holds static egg settings as a protobuf-net contract: a type, a consume number and two effect id
 * strings.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EggStaticInfo")]
  public partial class EggStaticInfo : global::ProtoBuf.IExtensible
  {
    public EggStaticInfo() {}
    
    /// <summary>
    /// The effect ids are optional strings rather than ints, and an empty id is not written. An egg
    /// with both ids empty therefore sends only tags 2 and 4.
    /// </summary>
    private string _smashEggEffectId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"smashEggEffectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string smashEggEffectId
    {
      get { return _smashEggEffectId; }
      set { _smashEggEffectId = value; }
    }
    private int _eggType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eggType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eggType
    {
      get { return _eggType; }
      set { _eggType = value; }
    }
    private string _eggExplodeEffectId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"eggExplodeEffectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eggExplodeEffectId
    {
      get { return _eggExplodeEffectId; }
      set { _eggExplodeEffectId = value; }
    }
    /// <summary>
    /// Because it is required, a consumeNum of 0 is sent explicitly. Negative values would take ten
    /// bytes under TwosComplement.
    /// </summary>
    private int _consumeNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"consumeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consumeNum
    {
      get { return _consumeNum; }
      set { _consumeNum = value; }
    }
    /// <summary>
    /// Stores tags this class does not declare, so they round-trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
