/*
 * Defines a protobuf-net contract with a required bool result under tag 1 and a required int
 * taskId under tag 2, both written even at their default values.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCommitTaskResultMsg328")]
  public partial class SCommitTaskResultMsg328 : global::ProtoBuf.IExtensible
  {
    public SCommitTaskResultMsg328() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _taskId;
    /// <summary>
    /// Encoded as key 0x10 and then a varint, so taskId 1 adds the bytes 0x10 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
