/*
 * Protobuf-net request contract carrying one int, constructionId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRewardConstructionAdvanceMsg658")]
  public partial class CRewardConstructionAdvanceMsg658 : global::ProtoBuf.IExtensible
  {
    public CRewardConstructionAdvanceMsg658() {}
    
    private int _constructionId;
    /// <summary>
    /// Required, so constructionId is written on every serialization even when 0. It is a varint,
    /// so a negative value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"constructionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int constructionId
    {
      get { return _constructionId; }
      set { _constructionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
