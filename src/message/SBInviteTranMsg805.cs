/*
 * Describes a role with eight required ints and one optional string under tags 1 to 9, ordered by
 * member name. Each int, including isTran, uses varint encoding and is always written, so zero
 * values appear explicitly on the wire; roleName is the only member that can be left out. Tag
 * numbers rather than member order give wire identity, so reordering properties is harmless but
 * renumbering breaks the peer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBInviteTranMsg805")]
  public partial class SBInviteTranMsg805 : global::ProtoBuf.IExtensible
  {
    public SBInviteTranMsg805() {}
    
    private int _beTranNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beTranNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beTranNum
    {
      get { return _beTranNum; }
      set { _beTranNum = value; }
    }
    private int _career;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    /// <summary>
    /// isTran is an int, not a bool, so values other than 0 and 1 pass through unchanged.
    /// </summary>
    private int _isTran;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isTran", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isTran
    {
      get { return _isTran; }
      set { _isTran = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _roleLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleLevel
    {
      get { return _roleLevel; }
      set { _roleLevel = value; }
    }
    /// <summary>
    /// Its DefaultValue matches its initial value, so protobuf-net skips writing it while
    /// unchanged, and a reader without tag 6 keeps that initial value.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    /// <summary>
    /// Sent independently of roleLevel, with no check between the two.
    /// </summary>
    private int _rolePeakLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rolePeakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rolePeakLevel
    {
      get { return _rolePeakLevel; }
      set { _rolePeakLevel = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    /// <summary>
    /// tranNum and beTranNum are separate required counts, and nothing here relates them.
    /// </summary>
    private int _tranNum;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"tranNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tranNum
    {
      get { return _tranNum; }
      set { _tranNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
