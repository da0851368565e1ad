/*
 * Defines a protobuf-net message of two get-only repeated lists: MarrySkillPosition entries as
 * field 1 and ints as field 2. Reading appends into the lists that are created with the object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarrySkillInfoMsg2605")]
  public partial class SMarrySkillInfoMsg2605 : global::ProtoBuf.IExtensible
  {
    public SMarrySkillInfoMsg2605() {}
    
    private readonly global::System.Collections.Generic.List<MarrySkillPosition> _positions = new global::System.Collections.Generic.List<MarrySkillPosition>();
    [global::ProtoBuf.ProtoMember(1, Name=@"positions", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarrySkillPosition> positions
    {
      get { return _positions; }
    }
  
    /// <summary>
    /// Not packed, so each int goes out as its own tag plus varint; three ids cost three tags. The
    /// class does not tie this list's count to that of positions.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _skillList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"skillList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> skillList
    {
      get { return _skillList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
