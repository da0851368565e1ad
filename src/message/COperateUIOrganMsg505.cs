/*
 * Wraps one required int, puzzleOrganId, as protobuf field 1, and keeps unknown fields in the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COperateUIOrganMsg505")]
  public partial class COperateUIOrganMsg505 : global::ProtoBuf.IExtensible
  {
    public COperateUIOrganMsg505() {}
    
    private int _puzzleOrganId;
    /// <summary>
    /// IsRequired is true, so puzzleOrganId is always written, even at 0. Under TwosComplement a
    /// negative value becomes a 10-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"puzzleOrganId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int puzzleOrganId
    {
      get { return _puzzleOrganId; }
      set { _puzzleOrganId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
