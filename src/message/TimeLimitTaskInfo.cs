/*
 * Carries two required ints, currTaskPoint at tag 1 and timeTaskId at tag 2, each written on every
 * serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TimeLimitTaskInfo")]
  public partial class TimeLimitTaskInfo : global::ProtoBuf.IExtensible
  {
    public TimeLimitTaskInfo() {}
    
    /// <summary>
    /// A plain int: adding to it past 2147483647 wraps to a negative under C#'s default unchecked
    /// arithmetic, and a negative value then takes ten bytes on the wire.
    /// </summary>
    private int _currTaskPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currTaskPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTaskPoint
    {
      get { return _currTaskPoint; }
      set { _currTaskPoint = value; }
    }
    private int _timeTaskId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timeTaskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int timeTaskId
    {
      get { return _timeTaskId; }
      set { _timeTaskId = value; }
    }
    /// <summary>
    /// Holds unknown tags so they survive a round trip; null until requested with createIfMissing
    /// true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
