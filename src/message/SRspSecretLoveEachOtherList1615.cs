/*
 * Wraps a single repeated int field, roleIdList, under tag 1; the list is fixed at construction
 * and filled in place by the serializer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspSecretLoveEachOtherList1615")]
  public partial class SRspSecretLoveEachOtherList1615 : global::ProtoBuf.IExtensible
  {
    public SRspSecretLoveEachOtherList1615() {}
    
    /// <summary>
    /// Each element gets key 0x08 with no packing, so an empty list contributes zero bytes, apart
    /// from any extension data.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _roleIdList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> roleIdList
    {
      get { return _roleIdList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
