/*
 * Describes a group that is still being formed: its id, name, leader, recruitment text and a list
 * of ResponseRoleInfo entries. Only leaderId is required. The four strings are optional with "" as
 * their default and are left out of the output while empty, so a reader sees "" for any of them
 * that was not sent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupPreparationInfo")]
  public partial class DragonGroupPreparationInfo : global::ProtoBuf.IExtensible
  {
    public DragonGroupPreparationInfo() {}
    
    /// <summary>
    /// The id is held as a string rather than a number, so it is sent as length-prefixed bytes and
    /// is omitted while empty.
    /// </summary>
    private string _groupId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"groupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupId
    {
      get { return _groupId; }
      set { _groupId = value; }
    }
    private string _groupName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"groupName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string groupName
    {
      get { return _groupName; }
      set { _groupName = value; }
    }
    /// <summary>
    /// Because it is required, a leaderId of 0 is still written as tag 3 with value 0.
    /// </summary>
    private int _leaderId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"leaderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leaderId
    {
      get { return _leaderId; }
      set { _leaderId = value; }
    }
    private string _leaderName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string leaderName
    {
      get { return _leaderName; }
      set { _leaderName = value; }
    }
    private string _recruitmentContent = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"recruitmentContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string recruitmentContent
    {
      get { return _recruitmentContent; }
      set { _recruitmentContent = value; }
    }
    /// <summary>
    /// Decoding adds each tag-6 element to this list. Merging into an existing instance instead of
    /// a fresh one therefore appends to any entries already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResponseRoleInfo> _responselist = new global::System.Collections.Generic.List<ResponseRoleInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"responselist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResponseRoleInfo> responselist
    {
      get { return _responselist; }
    }
  
    /// <summary>
    /// Keeps unknown tags so that they round-trip. It is created only when GetExtensionObject is
    /// called with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
