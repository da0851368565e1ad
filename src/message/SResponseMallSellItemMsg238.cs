/*
 * Carries three required ints in fields 1 to 3: floatValue, itemId and lastUpdateTime. All three
 * are always written, giving at least six bytes on the wire, and any extra fields from the peer
 * are kept in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMallSellItemMsg238")]
  public partial class SResponseMallSellItemMsg238 : global::ProtoBuf.IExtensible
  {
    public SResponseMallSellItemMsg238() {}
    
    /// <summary>
    /// Held and encoded as an int varint, so only whole numbers are carried; -1 takes ten bytes.
    /// </summary>
    private int _floatValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"floatValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int floatValue
    {
      get { return _floatValue; }
      set { _floatValue = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// A 32-bit int, not a long, and the serializer writes whatever value is set, 0 included.
    /// </summary>
    private int _lastUpdateTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lastUpdateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastUpdateTime
    {
      get { return _lastUpdateTime; }
      set { _lastUpdateTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// With createIfMissing false and no stored extension data, this returns null instead of
    /// creating a store.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
