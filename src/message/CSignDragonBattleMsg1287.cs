/*
 * Carries a required captureId (tag 1) and an optional signType (tag 2) for protobuf-net.
 * captureId is always written. signType is left off the wire when it is 0, and it reads back as 0
 * when absent, because of its DefaultValue of 0 and the matching field initializer.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSignDragonBattleMsg1287")]
  public partial class CSignDragonBattleMsg1287 : global::ProtoBuf.IExtensible {
    public CSignDragonBattleMsg1287() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// The initializer and the DefaultValue attribute must agree. If they differed, a 0 omitted on
    /// write would read back as the initializer's value instead.
    /// </summary>
    private int _signType = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"signType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int signType {
      get { return _signType; }
      set { _signType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
