/*
 * Holds one int, reqType, as required field 1 of the protobuf-net contract CReqDragonGroupInfo796,
 * with an extension store for unrecognised fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqDragonGroupInfo796")]
  public partial class CReqDragonGroupInfo796 : global::ProtoBuf.IExtensible
  {
    public CReqDragonGroupInfo796() {}
    
    private int _reqType;
    /// <summary>
    /// Required, so reqType is emitted even when it is 0; negative values cost ten bytes as
    /// two's-complement varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reqType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reqType
    {
      get { return _reqType; }
      set { _reqType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
