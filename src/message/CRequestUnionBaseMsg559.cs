/*
 * Protobuf-net request contract carrying one int, uninoId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestUnionBaseMsg559")]
  public partial class CRequestUnionBaseMsg559 : global::ProtoBuf.IExtensible
  {
    public CRequestUnionBaseMsg559() {}
    
    private int _uninoId;
    /// <summary>
    /// The wire name is uninoId, matching the property. Being required, it is written even when 0,
    /// as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"uninoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int uninoId
    {
      get { return _uninoId; }
      set { _uninoId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
