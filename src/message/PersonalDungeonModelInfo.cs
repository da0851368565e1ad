/*
 * Carries two required ints and a required float, followed by two repeated lists of
 * PersonalDungeonTargetInfo and DungeonNoteInfo, as a protobuf-net message. Both lists are created
 * together with the object and have no setters, so decoding and callers add items in place. The
 * progressNum here is a 4-byte float, unlike the int varint progressNum of
 * PersonalDungeonTargetInfo.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PersonalDungeonModelInfo")]
  public partial class PersonalDungeonModelInfo : global::ProtoBuf.IExtensible
  {
    public PersonalDungeonModelInfo() {}
    
    private int _dieNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dieNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dieNum
    {
      get { return _dieNum; }
      set { _dieNum = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private float _progressNum;
    /// <summary>
    /// Encoded as key 0x1D ((3&lt;&lt;3)|5) followed by four bytes; changing the type to int would
    /// change the wire type, and peers that read tag 3 as a float would no longer match.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    /// <summary>
    /// The list is never null; decoding into a reused instance appends to it, so callers clear it
    /// before refilling.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PersonalDungeonTargetInfo> _targetList = new global::System.Collections.Generic.List<PersonalDungeonTargetInfo>();
    /// <summary>
    /// Each element is written as key 0x22 ((4&lt;&lt;3)|2) with a length prefix; an empty list
    /// writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"targetList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PersonalDungeonTargetInfo> targetList
    {
      get { return _targetList; }
    }
  
    /// <summary>
    /// The same in-place rules apply as for targetList; items here use the key 0x2A
    /// ((5&lt;&lt;3)|2).
    /// </summary>
    private readonly global::System.Collections.Generic.List<DungeonNoteInfo> _noteList = new global::System.Collections.Generic.List<DungeonNoteInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"noteList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DungeonNoteInfo> noteList
    {
      get { return _noteList; }
    }
  
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
