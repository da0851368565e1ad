/*
 * Message holding a repeated list of TreasuryTabTypeType entries at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STreasuryTabType1942")]
  public partial class STreasuryTabType1942 : global::ProtoBuf.IExtensible
  {
    public STreasuryTabType1942() {}
    
    /// <summary>
    /// Each element is written as a separate length-delimited entry; reading a payload into an
    /// existing instance appends to the list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TreasuryTabTypeType> _types = new global::System.Collections.Generic.List<TreasuryTabTypeType>();
    [global::ProtoBuf.ProtoMember(1, Name=@"types", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TreasuryTabTypeType> types
    {
      get { return _types; }
    }
  
    /// <summary>
    /// Store for unrecognized tags, created when first needed.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
