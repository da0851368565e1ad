/*
 * Holds a required long endTime and a required int type as a two-field protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterMarryInstance2601")]
  public partial class SEnterMarryInstance2601 : global::ProtoBuf.IExtensible
  {
    public SEnterMarryInstance2601() {}
    
    /// <summary>
    /// The key byte is 0x08 (field 1, varint wire type), followed by the varint of the value.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// The key byte is 0x10 for field 2; a value of 0 is still written because the field is
    /// required.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
