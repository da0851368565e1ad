/*
 * Declares a protobuf-net contract with a required int ladderGrade under tag 1 and a repeated int
 * list ladderType under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateLadderRewardMsg1081")]
  public partial class SUpdateLadderRewardMsg1081 : global::ProtoBuf.IExtensible
  {
    public SUpdateLadderRewardMsg1081() {}
    
    private int _ladderGrade;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ladderGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ladderGrade
    {
      get { return _ladderGrade; }
      set { _ladderGrade = value; }
    }
    /// <summary>
    /// Unpacked repeated ints: a list of 2 and 5 is written as two separate tag 2 entries, each a
    /// one-byte key followed by a one-byte varint; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ladderType = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"ladderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ladderType
    {
      get { return _ladderType; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
