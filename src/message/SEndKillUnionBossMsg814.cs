/*
 * Carries four protobuf-net fields: a repeated EndKillUnionBossAward list at tag 1, a required int
 * killer at tag 2, an optional string killerName at tag 3 and a required bool result at tag 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEndKillUnionBossMsg814")]
  public partial class SEndKillUnionBossMsg814 : global::ProtoBuf.IExtensible
  {
    public SEndKillUnionBossMsg814() {}
    
    /// <summary>
    /// A getter-only list, filled by appending on read. An empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EndKillUnionBossAward> _awards = new global::System.Collections.Generic.List<EndKillUnionBossAward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EndKillUnionBossAward> awards
    {
      get { return _awards; }
    }
  
    private int _killer;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"killer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killer
    {
      get { return _killer; }
      set { _killer = value; }
    }
    /// <summary>
    /// Skipped on write while empty, so a reader cannot tell an empty name from a missing one. When
    /// present, it uses key byte 26.
    /// </summary>
    private string _killerName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerName
    {
      get { return _killerName; }
      set { _killerName = value; }
    }
    /// <summary>
    /// Required bool, written as key byte 32 and then 0 or 1, even when false.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
