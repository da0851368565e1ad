/*
 * Holds two required varint ints, roleId under tag 1 and rst under tag 2, with no nested data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspSecretLoveMsg1601")]
  public partial class SRspSecretLoveMsg1601 : global::ProtoBuf.IExtensible
  {
    public SRspSecretLoveMsg1601() {}
    
    /// <summary>
    /// A roleId of 128 needs two varint bytes, 80 01, after the key 0x08.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Written even when 0, because the member is required.
    /// </summary>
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
