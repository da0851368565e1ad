/*
 * Carries a new and an old leader id as two required varints in a protobuf-net contract, written
 * newLeaderId first.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BChangeTeamLeaderMsg72")]
  public partial class BChangeTeamLeaderMsg72 : global::ProtoBuf.IExtensible
  {
    public BChangeTeamLeaderMsg72() {}
    
    private int _newLeaderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newLeaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLeaderId
    {
      get { return _newLeaderId; }
      set { _newLeaderId = value; }
    }
    private int _oldLeaderId;
    /// <summary>
    /// Written even when zero because it is required, under tag byte 0x10, so a reader always gets
    /// both ids.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"oldLeaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oldLeaderId
    {
      get { return _oldLeaderId; }
      set { _oldLeaderId = value; }
    }
    /// <summary>
    /// Keeps fields this contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
