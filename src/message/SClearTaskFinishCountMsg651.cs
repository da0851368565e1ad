/*
 * Defines a protobuf-net contract carrying one required int taskId under tag 1, plus an extension
 * store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SClearTaskFinishCountMsg651")]
  public partial class SClearTaskFinishCountMsg651 : global::ProtoBuf.IExtensible
  {
    public SClearTaskFinishCountMsg651() {}
    
    private int _taskId;
    /// <summary>
    /// IsRequired writes taskId even when it is 0, so the encoded message is never empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
