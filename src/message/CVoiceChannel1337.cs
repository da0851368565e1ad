/*
 * Declares a protobuf-net contract with two required integers, channelId in field 1 and teamId in
 * field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CVoiceChannel1337")]
  public partial class CVoiceChannel1337 : global::ProtoBuf.IExtensible
  {
    public CVoiceChannel1337() {}
    
    private int _channelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"channelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int channelId
    {
      get { return _channelId; }
      set { _channelId = value; }
    }
    /// <summary>
    /// Because both fields are required, a peer using this contract always emits them, with 0 sent
    /// explicitly rather than dropped.
    /// </summary>
    private int _teamId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"teamId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int teamId
    {
      get { return _teamId; }
      set { _teamId = value; }
    }
    /// <summary>
    /// Unknown fields added by a newer peer are kept here rather than lost when the message is
    /// read.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
