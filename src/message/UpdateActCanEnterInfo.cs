/*
 * Tells the client whether an activity's entry state changed, as a required bool plus two required
 * ints.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UpdateActCanEnterInfo")]
  public partial class UpdateActCanEnterInfo : global::ProtoBuf.IExtensible
  {
    public UpdateActCanEnterInfo() {}
    
    /// <summary>
    /// A bool with DataFormat.Default is sent as a varint 0 or 1. Because it is required, false is
    /// written too.
    /// </summary>
    private bool _updateState;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"updateState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool updateState
    {
      get { return _updateState; }
      set { _updateState = value; }
    }
    /// <summary>
    /// This is an int32 with no unit given in the code. A receiver cannot tell a zero value from
    /// one that was not set.
    /// </summary>
    private int _lastTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private int _actId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"actId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int actId
    {
      get { return _actId; }
      set { _actId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
