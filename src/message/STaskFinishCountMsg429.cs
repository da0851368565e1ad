/*
 * Wraps a single repeated field, a list of TaskFinishCount entries under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STaskFinishCountMsg429")]
  public partial class STaskFinishCountMsg429 : global::ProtoBuf.IExtensible
  {
    public STaskFinishCountMsg429() {}
    
    /// <summary>
    /// The list is readonly and created up front, so the getter never returns null. Deserialization
    /// adds items to this instance. An empty list writes nothing and reads back as empty, never as
    /// null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TaskFinishCount> _TaskFinishCount = new global::System.Collections.Generic.List<TaskFinishCount>();
    [global::ProtoBuf.ProtoMember(1, Name=@"TaskFinishCount", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskFinishCount> TaskFinishCount
    {
      get { return _TaskFinishCount; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
