/*
 * Pairs an integer property id with a float value as a protobuf-net contract; AmuletInfo carries a
 * list of these, and each is written as a nested message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AmuletPropInfo")]
  public partial class AmuletPropInfo : global::ProtoBuf.IExtensible
  {
    public AmuletPropInfo() {}
    
    private int _propId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"propId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propId
    {
      get { return _propId; }
      set { _propId = value; }
    }
    private float _propValue;
    /// <summary>
    /// FixedSize for a float means four raw little-endian bytes under tag byte 0x15 (field 2, wire
    /// type 5), so every value costs five bytes whatever its size.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"propValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float propValue
    {
      get { return _propValue; }
      set { _propValue = value; }
    }
    /// <summary>
    /// Holds unknown fields so they are not lost when the message is read and written again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
