/*
 * Describes a protobuf-net message of three required integers, each written under its field number
 * on every serialization, even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChatPopInfo")]
  public partial class ChatPopInfo : global::ProtoBuf.IExtensible
  {
    public ChatPopInfo() {}
    
    /// <summary>
    /// All three fields are int32 varints. A value missing from the input stays at 0, which reads
    /// the same as a sent zero.
    /// </summary>
    private int _overTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"overTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int overTime
    {
      get { return _overTime; }
      set { _overTime = value; }
    }
    private int _popId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"popId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int popId
    {
      get { return _popId; }
      set { _popId = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Backs the IExtensible contract; it stays null until the serializer requests storage for an
    /// unknown field.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
