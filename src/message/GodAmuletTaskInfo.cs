/*
 * Carries an oncePoint value, an integer state and a taskId as a protobuf-net message of three
 * required integer fields on tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GodAmuletTaskInfo")]
  public partial class GodAmuletTaskInfo : global::ProtoBuf.IExtensible
  {
    public GodAmuletTaskInfo() {}
    
    private int _oncePoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"oncePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oncePoint
    {
      get { return _oncePoint; }
      set { _oncePoint = value; }
    }
    private int _state;
    /// <summary>
    /// state is an opaque integer here: this class maps no values to names, and any int, including
    /// a negative one, round-trips unchanged.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _taskId;
    /// <summary>
    /// Tag order carries no meaning of its own; taskId is simply field 3 on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it is reachable only through an IExtensible
    /// reference.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
