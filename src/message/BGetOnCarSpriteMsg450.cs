/*
 * Lists passenger info for a sprite: a repeated CarPassengerInfo list under tag 1 and a required
 * spriteId under tag 2, via protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BGetOnCarSpriteMsg450")]
  public partial class BGetOnCarSpriteMsg450 : global::ProtoBuf.IExtensible
  {
    public BGetOnCarSpriteMsg450() {}
    
    /// <summary>
    /// Each entry is written as its own length-prefixed sub-message under tag 1; the list is never
    /// null and a fresh instance starts empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CarPassengerInfo> _passInfo = new global::System.Collections.Generic.List<CarPassengerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"passInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CarPassengerInfo> passInfo
    {
      get { return _passInfo; }
    }
  
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
