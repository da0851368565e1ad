/*
 * Carries two optional strings as protobuf fields 1 and 2, both starting empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SKillUnionInstanceBossMsg1964")]
  public partial class SKillUnionInstanceBossMsg1964 : global::ProtoBuf.IExtensible
  {
    public SKillUnionInstanceBossMsg1964() {}
    
    /// <summary>
    /// An empty string matches DefaultValue("") and is not written, so a message with both names
    /// empty serializes to zero bytes.
    /// </summary>
    private string _bossName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"bossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bossName
    {
      get { return _bossName; }
      set { _bossName = value; }
    }
    /// <summary>
    /// Strings are written as UTF-8 with a length prefix; a missing field leaves the empty
    /// initializer.
    /// </summary>
    private string _killerName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerName
    {
      get { return _killerName; }
      set { _killerName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
