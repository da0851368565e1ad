/*
 * Summarises a group as a protobuf-net contract: three optional strings interleaved with four
 * required integers, at tags 1 to 7. The required integers are always written. Each string is
 * skipped while it equals its declared default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendGroupSimpleInfo")]
  public partial class SendGroupSimpleInfo : global::ProtoBuf.IExtensible
  {
    public SendGroupSimpleInfo() {}
    
    /// <summary>
    /// The initial value is non-null and equal to the DefaultValue attribute, so a fresh instance
    /// writes no tag 1, and a reader that never sees tag 1 keeps the same value.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _groupIcon;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"groupIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupIcon
    {
      get { return _groupIcon; }
      set { _groupIcon = value; }
    }
    private string _groupName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"groupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupName
    {
      get { return _groupName; }
      set { _groupName = value; }
    }
    /// <summary>
    /// Tag 4 is matched by number on the wire, so renaming the property leaves the binary format
    /// unchanged, but changing the number would not.
    /// </summary>
    private int _groupSate;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"groupSate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int groupSate
    {
      get { return _groupSate; }
      set { _groupSate = value; }
    }
    /// <summary>
    /// Held as a string rather than a number, so any formatting of its content is up to the sender
    /// and is not checked here.
    /// </summary>
    private string _groupSize = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"groupSize", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupSize
    {
      get { return _groupSize; }
      set { _groupSize = value; }
    }
    private int _grouplevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"grouplevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grouplevel
    {
      get { return _grouplevel; }
      set { _grouplevel = value; }
    }
    private int _iconBackGround;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"iconBackGround", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int iconBackGround
    {
      get { return _iconBackGround; }
      set { _iconBackGround = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
