/*
 * Defines a protobuf-net message carrying one required int, rst, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarryPartMsg1654")]
  public partial class SMarryPartMsg1654 : global::ProtoBuf.IExtensible
  {
    public SMarryPartMsg1654() {}
    
    /// <summary>
    /// Sent even when 0. The class accepts any int value and does not restrict which codes may
    /// appear.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
