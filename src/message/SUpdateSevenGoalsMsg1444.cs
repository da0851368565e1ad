/*
 * Carries a required int percent, a repeated list of GoalState under tag 2 and a required int
 * type. Both ints are always serialized, even at zero, while the list is written only as far as it
 * has entries.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateSevenGoalsMsg1444")]
  public partial class SUpdateSevenGoalsMsg1444 : global::ProtoBuf.IExtensible
  {
    public SUpdateSevenGoalsMsg1444() {}
    
    /// <summary>
    /// No range is enforced here; any int, negative values included, round-trips unchanged.
    /// </summary>
    private int _percent;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"percent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int percent
    {
      get { return _percent; }
      set { _percent = value; }
    }
    /// <summary>
    /// The deserializer fills this read-only list in place. Each GoalState goes out as its own
    /// tag-2 entry, so an empty list and a missing one look the same to the receiver.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoalState> _state = new global::System.Collections.Generic.List<GoalState>();
    [global::ProtoBuf.ProtoMember(2, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoalState> state
    {
      get { return _state; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
