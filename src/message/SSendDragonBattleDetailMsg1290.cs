/*
 * Pairs a required captureId (tag 1) with a repeated list of DragonBattlePlayerInfo entries under
 * tag 2, each serialized as its own nested message. Unknown tags are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDragonBattleDetailMsg1290")]
  public partial class SSendDragonBattleDetailMsg1290 : global::ProtoBuf.IExtensible {
    public SSendDragonBattleDetailMsg1290() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// The list is readonly and starts empty. With no players, nothing is written for tag 2, and
    /// reading into an existing instance appends to whatever players it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.DragonBattlePlayerInfo> _player = new global::System.Collections.Generic.List<message.DragonBattlePlayerInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.DragonBattlePlayerInfo> player {
      get { return _player; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
