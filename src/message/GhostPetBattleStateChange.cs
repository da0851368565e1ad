/*
 * Reports an integer battleState, with an optional string petId, as a two-field protobuf-net
 * message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GhostPetBattleStateChange")]
  public partial class GhostPetBattleStateChange : global::ProtoBuf.IExtensible
  {
    public GhostPetBattleStateChange() {}
    
    private int _battleState;
    /// <summary>
    /// Required, so a state of zero is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleState
    {
      get { return _battleState; }
      set { _battleState = value; }
    }
    /// <summary>
    /// The "" initializer matches DefaultValue(""), so protobuf-net omits an empty id when writing.
    /// A message without tag 2 decodes to "", not null.
    /// </summary>
    private string _petId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
