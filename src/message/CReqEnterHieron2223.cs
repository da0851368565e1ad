/*
 * Holds one int, mapId, as required field 1 of the protobuf-net contract CReqEnterHieron2223, with
 * undeclared wire fields kept for reserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqEnterHieron2223")]
  public partial class CReqEnterHieron2223 : global::ProtoBuf.IExtensible
  {
    public CReqEnterHieron2223() {}
    
    private int _mapId;
    /// <summary>
    /// Always written, including 0; encoded as a varint, so mapId 1000 takes two bytes and a
    /// negative mapId takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mapId
    {
      get { return _mapId; }
      set { _mapId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
