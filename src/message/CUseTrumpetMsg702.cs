/*
 * Declares a protobuf-net contract with an optional string content in field 1, a required integer
 * second in field 2 and an optional string url in field 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseTrumpetMsg702")]
  public partial class CUseTrumpetMsg702 : global::ProtoBuf.IExtensible
  {
    public CUseTrumpetMsg702() {}
    
    /// <summary>
    /// Empty and null strings are skipped on write and read back as "", so a receiver cannot tell
    /// an empty content from an unset one.
    /// </summary>
    private string _content = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private int _second;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int second
    {
      get { return _second; }
      set { _second = value; }
    }
    /// <summary>
    /// Behaves like content: left at "" unless field 3 arrives.
    /// </summary>
    private string _url = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
