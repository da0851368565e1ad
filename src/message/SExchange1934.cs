/*
 * Carries a required int count and an optional string serverId as a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExchange1934")]
  public partial class SExchange1934 : global::ProtoBuf.IExtensible
  {
    public SExchange1934() {}
    
    /// <summary>
    /// Always written, even when zero.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    /// <summary>
    /// Held as text, not a number. It starts empty and, while it matches its DefaultValue, is left
    /// off the wire. Once set to other text it is sent length-prefixed in UTF-8 under key 0x12.
    /// </summary>
    private string _serverId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
