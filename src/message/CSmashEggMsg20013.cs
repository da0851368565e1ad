/*
 * Protobuf-net contract with three required members: index at tag 1, isAuto at tag 2 and type at
 * tag 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSmashEggMsg20013")]
  public partial class CSmashEggMsg20013 : global::ProtoBuf.IExtensible
  {
    public CSmashEggMsg20013() {}
    
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private bool _isAuto;
    /// <summary>
    /// The bool uses the default format, a one-byte varint of 0 or 1. Because it is required, false
    /// is still written rather than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isAuto", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAuto
    {
      get { return _isAuto; }
      set { _isAuto = value; }
    }
    private int _type;
    /// <summary>
    /// Both ints use plain varints, so an index of 2 and a type of 1 each take one byte after their
    /// tags.
    /// </summary>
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
