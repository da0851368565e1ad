/*
 * Protobuf-net contract holding a single required int32 npcId at tag 1 and an extension store that
 * preserves unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAddNPCToContactsMsg457")]
  public partial class CAddNPCToContactsMsg457 : global::ProtoBuf.IExtensible
  {
    public CAddNPCToContactsMsg457() {}
    
    /// <summary>
    /// Always serialized, even at 0; for a value such as 300 the varint takes two bytes after the
    /// one-byte tag.
    /// </summary>
    private int _npcId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"npcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcId
    {
      get { return _npcId; }
      set { _npcId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
