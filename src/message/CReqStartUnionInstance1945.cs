/*
 * Protobuf-net contract carrying one required integer, instanceId, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqStartUnionInstance1945")]
  public partial class CReqStartUnionInstance1945 : global::ProtoBuf.IExtensible
  {
    public CReqStartUnionInstance1945() {}
    
    private int _instanceId;
    /// <summary>
    /// Required, so instanceId reaches the wire even when it is 0; the key for tag 1 is a single
    /// byte, followed by the varint value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
