/*
 * Defines a protobuf-net message of seven fields, numbered 1 to 7 in name order: four required
 * ints, two optional strings and one required bool. Required members are always written, even at 0
 * or false. The strings are left out when empty and read back as "" when absent, and no member
 * depends on another within the class.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SModifyDragonGroupInfoResult794")]
  public partial class SModifyDragonGroupInfoResult794 : global::ProtoBuf.IExtensible
  {
    public SModifyDragonGroupInfoResult794() {}
    
    private int _modifyType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modifyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modifyType
    {
      get { return _modifyType; }
      set { _modifyType = value; }
    }
    /// <summary>
    /// The empty string doubles as the default, so sending "" and not sending the field decode the
    /// same way.
    /// </summary>
    private string _newContent = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"newContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string newContent
    {
      get { return _newContent; }
      set { _newContent = value; }
    }
    private string _newGroupName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"newGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string newGroupName
    {
      get { return _newGroupName; }
      set { _newGroupName = value; }
    }
    /// <summary>
    /// Varint int sent even when 0. For example, an icon value of 12 encodes in a single byte after
    /// the tag.
    /// </summary>
    private int _newIcon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"newIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newIcon
    {
      get { return _newIcon; }
      set { _newIcon = value; }
    }
    private int _newIconBackGround;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"newIconBackGround", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newIconBackGround
    {
      get { return _newIconBackGround; }
      set { _newIconBackGround = value; }
    }
    /// <summary>
    /// Required, so a result of 0 is transmitted explicitly rather than implied by absence.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    /// <summary>
    /// Written as varint 0 or 1 on every message because the field is required.
    /// </summary>
    private bool _showInPlatform;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"showInPlatform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool showInPlatform
    {
      get { return _showInPlatform; }
      set { _showInPlatform = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
