/*
 * Carries one required integer, captureId, under tag 1, written as a varint even when 0. Unknown
 * tags read from the wire are kept in extensionObject, so they survive a round trip.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestDragonBattleDetailMsg1289")]
  public partial class CRequestDragonBattleDetailMsg1289 : global::ProtoBuf.IExtensible {
    public CRequestDragonBattleDetailMsg1289() {}
    
    private int _captureId;
    /// <summary>
    /// A captureId of 0 is still sent, as key 0x08 followed by byte 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
