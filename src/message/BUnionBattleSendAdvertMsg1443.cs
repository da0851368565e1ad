/*
 * Carries two optional union names around one required matchType. The names default to empty and
 * are left out of the output while empty, whereas matchType is written even at 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUnionBattleSendAdvertMsg1443")]
  public partial class BUnionBattleSendAdvertMsg1443 : global::ProtoBuf.IExtensible
  {
    public BUnionBattleSendAdvertMsg1443() {}
    
    /// <summary>
    /// Written as a length-delimited UTF-8 string under key 0A, so "ab" becomes 0A 02 61 62.
    /// </summary>
    private string _enemyUnionName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"enemyUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string enemyUnionName
    {
      get { return _enemyUnionName; }
      set { _enemyUnionName = value; }
    }
    private int _matchType;
    /// <summary>
    /// Required, so a value of 0 still produces the bytes 10 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"matchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int matchType
    {
      get { return _matchType; }
      set { _matchType = value; }
    }
    private string _ownerUnionName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ownerUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ownerUnionName
    {
      get { return _ownerUnionName; }
      set { _ownerUnionName = value; }
    }
    /// <summary>
    /// Keeps fields with unknown tags, allocated lazily through Extensible.GetExtensionObject.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
