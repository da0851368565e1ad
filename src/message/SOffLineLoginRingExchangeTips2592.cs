/*
 * Pairs a required integer itemId (field 1) with a required boolean tips (field 2) for
 * protobuf-net. Both are always emitted, so a reader sees an explicit zero or false rather than a
 * skipped field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOffLineLoginRingExchangeTips2592")]
  public partial class SOffLineLoginRingExchangeTips2592 : global::ProtoBuf.IExtensible
  {
    public SOffLineLoginRingExchangeTips2592() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private bool _tips;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tips", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool tips
    {
      get { return _tips; }
      set { _tips = value; }
    }
    /// <summary>
    /// Holds unknown wire fields and creates the holder only on demand. With createIfMissing false,
    /// the call returns null when nothing was stored.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
