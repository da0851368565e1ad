/*
 * Serializes two required int fields, apply under tag 1 and rst under tag 2, as varints, and holds
 * no other state beyond the extension slot.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspContactMsg1605")]
  public partial class SRspContactMsg1605 : global::ProtoBuf.IExtensible
  {
    public SRspContactMsg1605() {}
    
    /// <summary>
    /// With apply = 1 and rst = 0 the bytes are 08 01 10 00; rst is still written because it is
    /// required.
    /// </summary>
    private int _apply;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"apply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int apply
    {
      get { return _apply; }
      set { _apply = value; }
    }
    private int _rst;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
