/*
 * Describes one task as nine flat int fields at tags 1 to 9. All are marked required, so
 * protobuf-net writes each one on every serialize, zeros included. There are no nested messages or
 * lists, so an encoded copy is just a tag byte plus a varint per field. Tags this class does not
 * declare are kept in the extension object rather than dropped.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TaskInfo")]
  public partial class TaskInfo : global::ProtoBuf.IExtensible
  {
    public TaskInfo() {}
    
    /// <summary>
    /// Each field is a signed 32-bit varint. Because every field is required, an all-zero TaskInfo
    /// still encodes to 18 bytes: one tag byte and one zero byte for each of the nine fields.
    /// </summary>
    private int _createTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _lastTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _parentId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"parentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parentId
    {
      get { return _parentId; }
      set { _parentId = value; }
    }
    private int _progress;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progress
    {
      get { return _progress; }
      set { _progress = value; }
    }
    /// <summary>
    /// Required like its neighbours, so a state of 0 is sent explicitly and cannot be told apart
    /// from an unset value after a round trip.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _taskQuality;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"taskQuality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskQuality
    {
      get { return _taskQuality; }
      set { _taskQuality = value; }
    }
    private int _taskType;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"taskType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskType
    {
      get { return _taskType; }
      set { _taskType = value; }
    }
    /// <summary>
    /// protobuf-net creates this lazily to hold fields whose tags this class does not declare.
    /// Calling with createIfMissing false returns it as it stands, which is null until one has been
    /// seen.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
