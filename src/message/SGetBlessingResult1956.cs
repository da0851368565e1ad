/*
 * Wraps a repeated list of BlessInfo sub-messages at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetBlessingResult1956")]
  public partial class SGetBlessingResult1956 : global::ProtoBuf.IExtensible
  {
    public SGetBlessingResult1956() {}
    
    /// <summary>
    /// Created once and never replaced; deserialization appends to it, so reading into an instance
    /// that already has entries adds to them rather than clearing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BlessInfo> _blessinfo = new global::System.Collections.Generic.List<BlessInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"blessinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlessInfo> blessinfo
    {
      get { return _blessinfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
