/*
 * Carries a repeated list of nested ItemPair messages as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SItemUseCount2534")]
  public partial class SItemUseCount2534 : global::ProtoBuf.IExtensible
  {
    public SItemUseCount2534() {}
    
    /// <summary>
    /// Created with the object and only read through the property, so decoding appends entries, and
    /// an empty message yields an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemPair> _itemUseCount = new global::System.Collections.Generic.List<ItemPair>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemUseCount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemPair> itemUseCount
    {
      get { return _itemUseCount; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
