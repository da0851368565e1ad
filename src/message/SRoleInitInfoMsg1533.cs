/*
 * Carries eight required ints and a repeated string list for protobuf-net. The ints are always
 * written; the list has no setter, so it is filled by the serializer or by callers through Add and
 * Clear on the existing instance, never by replacing it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleInitInfoMsg1533")]
  public partial class SRoleInitInfoMsg1533 : global::ProtoBuf.IExtensible
  {
    public SRoleInitInfoMsg1533() {}
    
    private int _chatPopId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatPopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chatPopId
    {
      get { return _chatPopId; }
      set { _chatPopId = value; }
    }
    private int _currDoubleExpLimit;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currDoubleExpLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currDoubleExpLimit
    {
      get { return _currDoubleExpLimit; }
      set { _currDoubleExpLimit = value; }
    }
    private int _expState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"expState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expState
    {
      get { return _expState; }
      set { _expState = value; }
    }
    private int _headFrameId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int headFrameId
    {
      get { return _headFrameId; }
      set { _headFrameId = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _titleId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int titleId
    {
      get { return _titleId; }
      set { _titleId = value; }
    }
    /// <summary>
    /// readonly and initialized here, so the list is never null; deserializing into an object that
    /// already has items appends the decoded strings after them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _titleName = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// No IsRequired: an empty list writes nothing, and each string is written with its own tag
    /// byte 58 (field 7, type 2).
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"titleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> titleName
    {
      get { return _titleName; }
    }
  
    private int _vipExp;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"vipExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipExp
    {
      get { return _vipExp; }
      set { _vipExp = value; }
    }
    /// <summary>
    /// The field number, not the position in the class, decides how this value is matched on read.
    /// </summary>
    private int _vipLevel;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"vipLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vipLevel
    {
      get { return _vipLevel; }
      set { _vipLevel = value; }
    }
    /// <summary>
    /// Collects unknown field numbers on read so they are written again on the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
