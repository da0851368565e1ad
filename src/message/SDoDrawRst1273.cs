/*
 * Holds three required ints, drawCount, drawLevel and rst at tags 1 to 3, serialized by
 * protobuf-net with no other logic.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDoDrawRst1273")]
  public partial class SDoDrawRst1273 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Protobuf-net needs this parameterless constructor to create an instance before it reads
    /// fields into it.
    /// </summary>
    public SDoDrawRst1273() {}
    
    private int _drawCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"drawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int drawCount
    {
      get { return _drawCount; }
      set { _drawCount = value; }
    }
    private int _drawLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"drawLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int drawLevel
    {
      get { return _drawLevel; }
      set { _drawLevel = value; }
    }
    /// <summary>
    /// rst at tag 3 uses key byte 24. Because the field is required, a value of 0 is still written
    /// as 24, 0.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
