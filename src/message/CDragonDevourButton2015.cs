/*
 * Holds a single required position integer in a protobuf-net message, alongside storage for
 * unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDragonDevourButton2015")]
  public partial class CDragonDevourButton2015 : global::ProtoBuf.IExtensible
  {
    public CDragonDevourButton2015() {}
    
    private int _posId;
    /// <summary>
    /// A required varint under tag 1. A negative position would take ten bytes, because
    /// TwosComplement sign-extends it to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
