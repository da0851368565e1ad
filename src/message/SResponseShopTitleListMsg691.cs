/*
 * Protobuf-net response holding one repeated menu list under tag 1; decoding appends each entry to
 * the list through its getter, and unknown tags go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseShopTitleListMsg691")]
  public partial class SResponseShopTitleListMsg691 : global::ProtoBuf.IExtensible
  {
    public SResponseShopTitleListMsg691() {}
    
    /// <summary>
    /// Created with the object and never replaced, so callers can iterate it without a null check;
    /// zero entries means no tag 1 on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TwoLevelMenu> _menuInfo = new global::System.Collections.Generic.List<TwoLevelMenu>();
    [global::ProtoBuf.ProtoMember(1, Name=@"menuInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TwoLevelMenu> menuInfo
    {
      get { return _menuInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
