/*
 * Describes a protobuf-net message with a required integer, a repeated list of strings, a required
 * 64-bit integer and two more required integers. The list is owned by the object and filled in
 * place, while the scalar fields are plain settable values written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DispatchTaskInfo")]
  public partial class DispatchTaskInfo : global::ProtoBuf.IExtensible
  {
    public DispatchTaskInfo() {}
    
    private int _taskId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    /// <summary>
    /// Each string becomes its own length-prefixed field 2 entry, so element order and duplicate
    /// entries are both kept on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _petIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(2, Name=@"petIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> petIds
    {
      get { return _petIds; }
    }
  
    /// <summary>
    /// 64-bit, unlike the other integers here, and written as a varint; a value such as 3600 takes
    /// two bytes after the tag.
    /// </summary>
    private long _surplusTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private int _status;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    /// <summary>
    /// Required, so 0 is written explicitly and is also what an input without field 5 leaves
    /// behind.
    /// </summary>
    private int _dispatchResult;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dispatchResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dispatchResult
    {
      get { return _dispatchResult; }
      set { _dispatchResult = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
