/*
 * A protobuf-net contract carrying one required integer, index, under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionTreasuryLog1939")]
  public partial class CUnionTreasuryLog1939 : global::ProtoBuf.IExtensible
  {
    public CUnionTreasuryLog1939() {}
    
    /// <summary>
    /// Written on every serialization; index = 150 needs two varint bytes, 0x96 0x01, after the
    /// 0x08 tag.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
