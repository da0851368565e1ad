/*
 * A protobuf-net contract with six fields: a required int modifyType, a required bool
 * showInPlatform, required ints newIconBackGround and newIcon, and optional strings newGroupName
 * and newContent. All four required fields are written on every send, whatever modifyType holds,
 * and only the two strings can be left out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CModifyDragonGroupInfo793")]
  public partial class CModifyDragonGroupInfo793 : global::ProtoBuf.IExtensible
  {
    public CModifyDragonGroupInfo793() {}
    
    /// <summary>
    /// modifyType has no values defined in this class. Nothing here ties it to which of the other
    /// fields a reader uses.
    /// </summary>
    private int _modifyType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modifyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modifyType
    {
      get { return _modifyType; }
      set { _modifyType = value; }
    }
    /// <summary>
    /// This is a required bool, so false is sent explicitly rather than left out.
    /// </summary>
    private bool _showInPlatform;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"showInPlatform", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool showInPlatform
    {
      get { return _showInPlatform; }
      set { _showInPlatform = value; }
    }
    private int _newIconBackGround;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"newIconBackGround", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newIconBackGround
    {
      get { return _newIconBackGround; }
      set { _newIconBackGround = value; }
    }
    private int _newIcon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"newIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newIcon
    {
      get { return _newIcon; }
      set { _newIcon = value; }
    }
    /// <summary>
    /// Fields 5 and 6 share one rule. A value equal to the "" default is not written, and a reader
    /// that finds neither field keeps "" from these initializers.
    /// </summary>
    private string _newGroupName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"newGroupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string newGroupName
    {
      get { return _newGroupName; }
      set { _newGroupName = value; }
    }
    private string _newContent = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"newContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string newContent
    {
      get { return _newContent; }
      set { _newContent = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
