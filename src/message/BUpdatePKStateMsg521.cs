/*
 * Pairs a sprite id with a state, both required ints under tags 1 and 2 and written even at 0. For
 * example, spriteId 12 with state 1 gives 08 0C 10 01.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdatePKStateMsg521")]
  public partial class BUpdatePKStateMsg521 : global::ProtoBuf.IExtensible
  {
    public BUpdatePKStateMsg521() {}
    
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// A state of -1 would encode as ten bytes, because TwosComplement sign-extends negative
    /// values.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Keeps unknown tags across round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
