/*
 * Declares a protobuf-net contract carrying one required integer, warSpriteId, as field 1 in
 * varint form.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CWarSpriteLevelUpMsg2325")]
  public partial class CWarSpriteLevelUpMsg2325 : global::ProtoBuf.IExtensible
  {
    public CWarSpriteLevelUpMsg2325() {}
    
    private int _warSpriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"warSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int warSpriteId
    {
      get { return _warSpriteId; }
      set { _warSpriteId = value; }
    }
    /// <summary>
    /// Backs IExtensible; it is created only on demand, so messages without unknown fields carry no
    /// extra storage.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
