/*
 * Carries a help notice made of three optional strings, a nested Vector2Msg position and two
 * required ints. The strings start empty and are omitted from the output while empty. The ints are
 * written even at 0, and the position is written only when set.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BSendUnionHelpInfoMsg1082")]
  public partial class BSendUnionHelpInfoMsg1082 : global::ProtoBuf.IExtensible
  {
    public BSendUnionHelpInfoMsg1082() {}
    
    /// <summary>
    /// Starts as "" to match the DefaultValue attribute, so an absent field reads back as empty
    /// rather than null.
    /// </summary>
    private string _killerName = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerName
    {
      get { return _killerName; }
      set { _killerName = value; }
    }
    private string _killerUnionName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"killerUnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerUnionName
    {
      get { return _killerUnionName; }
      set { _killerUnionName = value; }
    }
    private int _ownerId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ownerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerId
    {
      get { return _ownerId; }
      set { _ownerId = value; }
    }
    private string _ownerName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ownerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ownerName
    {
      get { return _ownerName; }
      set { _ownerName = value; }
    }
    /// <summary>
    /// Stays null when tag 5 is missing from the input, so readers must check it before use; when
    /// set, it is written as a length-delimited nested message.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private int _worldId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    /// <summary>
    /// Created on demand to keep fields whose tags this contract does not list.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
