/*
 * Carries FashionBuyInfo entries as repeated field 1. With no scalar fields, an empty reply
 * serializes to zero bytes apart from any retained extension data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseFashionBuyMsg2460")]
  public partial class SResponseFashionBuyMsg2460 : global::ProtoBuf.IExtensible
  {
    public SResponseFashionBuyMsg2460() {}
    
    /// <summary>
    /// A getter-only list created with the object, so callers add or remove entries in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FashionBuyInfo> _fashionBuyList = new global::System.Collections.Generic.List<FashionBuyInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"fashionBuyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FashionBuyInfo> fashionBuyList
    {
      get { return _fashionBuyList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
