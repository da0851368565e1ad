/*
 * Declares a protobuf-net contract with an optional nested FasionColorInfo under tag 1 and two
 * required ints, fasionId and type, under tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateFasionColorMsg1135")]
  public partial class SUpdateFasionColorMsg1135 : global::ProtoBuf.IExtensible
  {
    public SUpdateFasionColorMsg1135() {}
    
    /// <summary>
    /// Null by default and omitted from the wire while null, so after reading a message that lacks
    /// tag 1 this property is still null.
    /// </summary>
    private FasionColorInfo _fasionColorInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fasionColorInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FasionColorInfo fasionColorInfo
    {
      get { return _fasionColorInfo; }
      set { _fasionColorInfo = value; }
    }
    private int _fasionId;
    /// <summary>
    /// Required ints are always emitted, including zero, so fasionId and type are present even when
    /// fasionColorInfo is absent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fasionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fasionId
    {
      get { return _fasionId; }
      set { _fasionId = value; }
    }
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
