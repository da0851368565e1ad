/*
 * Pairs two required ints, activeId and activeState, as a protobuf message. protobuf-net always
 * writes both as varints, so a state of 0 is sent explicitly and not inferred from absence.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionActiveStateInfo")]
  public partial class UnionActiveStateInfo : global::ProtoBuf.IExtensible
  {
    public UnionActiveStateInfo() {}
    
    private int _activeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeId
    {
      get { return _activeId; }
      set { _activeId = value; }
    }
    private int _activeState;
    /// <summary>
    /// activeState is a plain int, and this class does not limit which values it may hold.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activeState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeState
    {
      get { return _activeState; }
      set { _activeState = value; }
    }
    /// <summary>
    /// Keeps unknown tags so a newer peer's data is written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
