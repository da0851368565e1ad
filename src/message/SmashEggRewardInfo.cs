/*
 * Holds five optional strings at tags 1 to 5 as a protobuf-net contract, with no numeric fields.
 * Each string starts at its declared default, so a newly built instance serialises to an empty
 * message. A reader that sees no tags leaves all five unchanged.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SmashEggRewardInfo")]
  public partial class SmashEggRewardInfo : global::ProtoBuf.IExtensible
  {
    public SmashEggRewardInfo() {}
    
    /// <summary>
    /// Text is written as UTF-8 bytes with a length prefix under tag byte 0x0A.
    /// </summary>
    private string _smashEggEffectId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"smashEggEffectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string smashEggEffectId
    {
      get { return _smashEggEffectId; }
      set { _smashEggEffectId = value; }
    }
    private string _showModel = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"showModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string showModel
    {
      get { return _showModel; }
      set { _showModel = value; }
    }
    /// <summary>
    /// A single string rather than a repeated field, so any list structure inside it is left for
    /// the reader to parse.
    /// </summary>
    private string _rewardList = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rewardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string rewardList
    {
      get { return _rewardList; }
      set { _rewardList = value; }
    }
    private string _eggExplodeEffectId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"eggExplodeEffectId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eggExplodeEffectId
    {
      get { return _eggExplodeEffectId; }
      set { _eggExplodeEffectId = value; }
    }
    /// <summary>
    /// Tag 5 uses key byte 0x2A; a five-character ASCII value is written as 0x2A 0x05 followed by
    /// five bytes.
    /// </summary>
    private string _eggDes = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"eggDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string eggDes
    {
      get { return _eggDes; }
      set { _eggDes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
