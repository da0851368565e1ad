/*
 * Carries one required integer, captureId, under protobuf tag 1. Because it is required, it is
 * written even when its value is 0.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEnterDragonBattleMsg1291")]
  public partial class CEnterDragonBattleMsg1291 : global::ProtoBuf.IExtensible {
    public CEnterDragonBattleMsg1291() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// Kept by Extensible.GetExtensionObject, which creates it only when createIfMissing is true.
    /// It holds fields with undeclared tags, so they are written back out after a read-then-write
    /// round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
