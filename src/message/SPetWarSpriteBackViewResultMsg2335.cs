/*
 * Sends a list of ItemInfo as field 1 alongside a required warSpriteId as field 2, with an
 * extension store for undeclared fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPetWarSpriteBackViewResultMsg2335")]
  public partial class SPetWarSpriteBackViewResultMsg2335 : global::ProtoBuf.IExtensible
  {
    public SPetWarSpriteBackViewResultMsg2335() {}
    
    /// <summary>
    /// Getter-only and never null. Merging a second payload into the same instance appends to the
    /// items already present rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _itemInfo = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> itemInfo
    {
      get { return _itemInfo; }
    }
  
    /// <summary>
    /// Required, so 0 is still written and every serialized message carries this field.
    /// </summary>
    private int _warSpriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"warSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int warSpriteId
    {
      get { return _warSpriteId; }
      set { _warSpriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
