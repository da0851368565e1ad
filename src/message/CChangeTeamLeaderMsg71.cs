/*
 * Defines a protobuf-net message that carries one required int, newLeaderId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeTeamLeaderMsg71")]
  public partial class CChangeTeamLeaderMsg71 : global::ProtoBuf.IExtensible
  {
    public CChangeTeamLeaderMsg71() {}
    
    /// <summary>
    /// Required, so an id of 0 is still written, as 08 00; values from 128 to 16383 take two varint
    /// bytes after the key.
    /// </summary>
    private int _newLeaderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newLeaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLeaderId
    {
      get { return _newLeaderId; }
      set { _newLeaderId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
