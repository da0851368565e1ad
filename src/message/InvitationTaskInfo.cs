/*
 * Protobuf-net contract of three required ints, written in tag order: progress, state, taskId.
 * Each is sent even when 0, and the class applies no range checks.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InvitationTaskInfo")]
  public partial class InvitationTaskInfo : global::ProtoBuf.IExtensible
  {
    public InvitationTaskInfo() {}
    
    private int _progress;
    /// <summary>
    /// The setter accepts any value, including one that is negative or not tied to any task, so any
    /// check on progress must happen where it is read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _taskId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Unknown tags from the wire are kept here so re-serializing does not drop them.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
