/*
 * Pairs an optional TeamInfo sub-message with a required int invadeType in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BEnemyTeamInfoMsg420")]
  public partial class BEnemyTeamInfoMsg420 : global::ProtoBuf.IExtensible
  {
    public BEnemyTeamInfoMsg420() {}
    
    /// <summary>
    /// Null until set or read; a null value is omitted from the output, so a receiver must check
    /// enemyTeamInfo before use.
    /// </summary>
    private TeamInfo _enemyTeamInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"enemyTeamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamInfo enemyTeamInfo
    {
      get { return _enemyTeamInfo; }
      set { _enemyTeamInfo = value; }
    }
    private int _invadeType;
    /// <summary>
    /// Required, so 0 is still written on every send.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"invadeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int invadeType
    {
      get { return _invadeType; }
      set { _invadeType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
