/*
 * Task info response for protobuf-net with an optional string under tag 1, a repeated task list
 * under tag 2 and a required int count under tag 3; unknown tags go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReturnTaskInfoMsg20042")]
  public partial class SReturnTaskInfoMsg20042 : global::ProtoBuf.IExtensible
  {
    public SReturnTaskInfoMsg20042() {}
    
    private string _code = "";
    /// <summary>
    /// An empty string equals the default and is not written; when the tag is absent, the property
    /// decodes to empty, not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string code
    {
      get { return _code; }
      set { _code = value; }
    }
    /// <summary>
    /// Readonly and never null; decoding appends tasks one record at a time.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ReturnTaskInfo> _infos = new global::System.Collections.Generic.List<ReturnTaskInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ReturnTaskInfo> infos
    {
      get { return _infos; }
    }
  
    private int _num;
    /// <summary>
    /// num is written independently of infos, so nothing here ties it to infos.Count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
