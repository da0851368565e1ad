/*
 * Holds an int key and a float value as a two-field protobuf-net message, tags 1 and 2; both
 * fields are required, so each is written on every serialization even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PropPainFloatMsg")]
  public partial class PropPainFloatMsg : global::ProtoBuf.IExtensible
  {
    public PropPainFloatMsg() {}
    
    private int _key;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int key
    {
      get { return _key; }
      set { _key = value; }
    }
    private float _value;
    /// <summary>
    /// FixedSize sends the float as four little-endian bytes after key byte 0x15 (field 2, wire
    /// type 5); for example, 1.0f becomes 00 00 80 3F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
