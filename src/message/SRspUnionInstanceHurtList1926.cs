/*
 * Wraps one repeated MemberUnionInstenceProcess list, hurtInfo, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspUnionInstanceHurtList1926")]
  public partial class SRspUnionInstanceHurtList1926 : global::ProtoBuf.IExtensible
  {
    public SRspUnionInstanceHurtList1926() {}
    
    /// <summary>
    /// A read-only reference that is filled by adding entries; each entry is written as its own
    /// length-delimited submessage keyed 0x0A, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MemberUnionInstenceProcess> _hurtInfo = new global::System.Collections.Generic.List<MemberUnionInstenceProcess>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hurtInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MemberUnionInstenceProcess> hurtInfo
    {
      get { return _hurtInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
