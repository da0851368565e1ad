/*
 * Carries a bool and a sprite id as a protobuf-net contract. Both members are required, so
 * serialization writes them even when they are false or 0. With isChange true and spriteId 5, the
 * payload is the four bytes 08 01 10 05.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BRoleChangeAvatarToOtherSpriteMsg1386")]
  public partial class BRoleChangeAvatarToOtherSpriteMsg1386 : global::ProtoBuf.IExtensible
  {
    public BRoleChangeAvatarToOtherSpriteMsg1386() {}
    
    private bool _isChange;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isChange", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isChange
    {
      get { return _isChange; }
      set { _isChange = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    /// <summary>
    /// Created on demand to hold fields whose tags are not 1 or 2, so they survive a
    /// read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
