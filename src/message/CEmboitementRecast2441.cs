/*
 * Two required integers form this protobuf-net message: an id at tag 1 and a kind at tag 2. Both
 * are always emitted, even when they are zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEmboitementRecast2441")]
  public partial class CEmboitementRecast2441 : global::ProtoBuf.IExtensible
  {
    public CEmboitementRecast2441() {}
    
    private int _emboitementId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emboitementId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int emboitementId
    {
      get { return _emboitementId; }
      set { _emboitementId = value; }
    }
    private int _emboitementType;
    /// <summary>
    /// With an emboitementId of 7 and an emboitementType of 2, the whole message is four bytes:
    /// 0x08 0x07 0x10 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"emboitementType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int emboitementType
    {
      get { return _emboitementType; }
      set { _emboitementType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
