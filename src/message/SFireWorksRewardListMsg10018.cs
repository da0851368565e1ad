/*
 * Wraps a repeated list of openBoxItem entries as a protobuf-net message, plus an extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SFireWorksRewardListMsg10018")]
  public partial class SFireWorksRewardListMsg10018 : global::ProtoBuf.IExtensible
  {
    public SFireWorksRewardListMsg10018() {}
    
    /// <summary>
    /// Has no setter, so the list is never replaced or null. Each decoded field 1 record adds one
    /// openBoxItem, and entries keep their wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<openBoxItem> _itemList = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> itemList
    {
      get { return _itemList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
