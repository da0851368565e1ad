/*
 * Carries two required integers and a repeated list of GodAmuletTaskInfo sub-messages for
 * protobuf-net; the integers are always present on the wire, while the list may be absent and then
 * reads back as empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGodAmuletInfoMsg20020")]
  public partial class SGodAmuletInfoMsg20020 : global::ProtoBuf.IExtensible
  {
    public SGodAmuletInfoMsg20020() {}
    
    private int _boxItemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boxItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxItemId
    {
      get { return _boxItemId; }
      set { _boxItemId = value; }
    }
    /// <summary>
    /// Written even when 0; a negative value takes ten bytes as TwosComplement.
    /// </summary>
    private int _progressNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so it is never null; decoding appends to it rather than replacing
    /// it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GodAmuletTaskInfo> _taskList = new global::System.Collections.Generic.List<GodAmuletTaskInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"taskList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GodAmuletTaskInfo> taskList
    {
      get { return _taskList; }
    }
  
    /// <summary>
    /// Unknown-field store, created on demand.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
