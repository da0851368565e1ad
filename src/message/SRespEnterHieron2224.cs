/*
 * Holds a long and an int that protobuf-net writes as fields 1 and 2. Both are required, so each
 * is written even when it is 0. Fields read from the wire that the contract does not know are kept
 * in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRespEnterHieron2224")]
  public partial class SRespEnterHieron2224 : global::ProtoBuf.IExtensible
  {
    public SRespEnterHieron2224() {}
    
    private long _hyperchannelTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hyperchannelTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hyperchannelTime
    {
      get { return _hyperchannelTime; }
      set { _hyperchannelTime = value; }
    }
    private int _mapId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mapId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mapId
    {
      get { return _mapId; }
      set { _mapId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Creates the extension store lazily, and only when createIfMissing is true, so a message with
    /// no unknown fields never allocates one.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
