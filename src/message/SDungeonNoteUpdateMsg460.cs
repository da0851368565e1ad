/*
 * Wraps one optional DungeonNoteInfo, notes, at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonNoteUpdateMsg460")]
  public partial class SDungeonNoteUpdateMsg460 : global::ProtoBuf.IExtensible
  {
    public SDungeonNoteUpdateMsg460() {}
    
    /// <summary>
    /// Left null when the incoming message has no tag 1, and omitted on write when null, so readers
    /// must null-check it before use.
    /// </summary>
    private DungeonNoteInfo _notes = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"notes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DungeonNoteInfo notes
    {
      get { return _notes; }
      set { _notes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
