/*
 * Carries an optional string and a required boolean as protobuf fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLoginAfterLeaveBattleResult508")]
  public partial class SLoginAfterLeaveBattleResult508 : global::ProtoBuf.IExtensible
  {
    public SLoginAfterLeaveBattleResult508() {}
    
    /// <summary>
    /// Empty until set or decoded. An empty value is not sent, so a receiver sees the empty string
    /// both when nothing was sent and when an empty string was set.
    /// </summary>
    private string _loginKey = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"loginKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string loginKey
    {
      get { return _loginKey; }
      set { _loginKey = value; }
    }
    /// <summary>
    /// Always written; false is sent as tag 2 followed by 0.
    /// </summary>
    private bool _succ;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"succ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool succ
    {
      get { return _succ; }
      set { _succ = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
