/*
 * Pairs an activity id with its state as two required ints at tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeLimitActivityInfo")]
  public partial class TimeLimitActivityInfo : global::ProtoBuf.IExtensible
  {
    public TimeLimitActivityInfo() {}
    
    private int _activityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    /// <summary>
    /// A bare int with no enum in this contract, so any value round-trips unchecked, and its
    /// meaning rests with the code that reads it.
    /// </summary>
    private int _activityState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"activityState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityState
    {
      get { return _activityState; }
      set { _activityState = value; }
    }
    /// <summary>
    /// Lazily created store for unknown tags, returned as-is when createIfMissing is false.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
