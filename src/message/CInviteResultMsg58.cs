/*
 * Protobuf-net contract with three required fields, an integer, a bool and another integer, at
 * tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInviteResultMsg58")]
  public partial class CInviteResultMsg58 : global::ProtoBuf.IExtensible
  {
    public CInviteResultMsg58() {}
    
    /// <summary>
    /// Written first under key 08 as a plain varint, and present even at 0.
    /// </summary>
    private int _nTeamID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTeamID
    {
      get { return _nTeamID; }
      set { _nTeamID = value; }
    }
    /// <summary>
    /// The bool goes out as varint 0 or 1 under key 10; because it is required, false still appears
    /// as 10 00.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Key 18 marks tag 3, so nTeamID 2, result true and spriteId 5 encode as 08 02 10 01 18 05.
    /// </summary>
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
