/*
 * Carries a required bool allRefresh and a repeated list of TaskInfo under tag 2. Nothing in the
 * class links the flag to the list's contents.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateTaskListMsg324")]
  public partial class SUpdateTaskListMsg324 : global::ProtoBuf.IExtensible
  {
    public SUpdateTaskListMsg324() {}
    
    private bool _allRefresh;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"allRefresh", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool allRefresh
    {
      get { return _allRefresh; }
      set { _allRefresh = value; }
    }
    /// <summary>
    /// Decoded TaskInfo entries are appended to this list, which is created once and never
    /// replaced. Zero tasks produce no tag-2 bytes at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TaskInfo> _tasks = new global::System.Collections.Generic.List<TaskInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"tasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskInfo> tasks
    {
      get { return _tasks; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
