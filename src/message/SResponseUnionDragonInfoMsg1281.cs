/*
 * Union dragon capture state response for protobuf-net: a repeated list of capture entries, a
 * single optional capture entry of the same type, and six required ints. The required ints are
 * written every time, zeros included. myCapture is written only when not null and decodes to null
 * when tag 5 is absent. captureInfos and myCapture share one element type, so the same reading
 * code can handle either.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionDragonInfoMsg1281")]
  public partial class SResponseUnionDragonInfoMsg1281 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionDragonInfoMsg1281() {}
    
    /// <summary>
    /// Getter-only and initialized, so it is never null; decoding appends items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionDragonCaptureInfo> _captureInfos = new global::System.Collections.Generic.List<UnionDragonCaptureInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"captureInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionDragonCaptureInfo> captureInfos
    {
      get { return _captureInfos; }
    }
  
    private int _currState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState
    {
      get { return _currState; }
      set { _currState = value; }
    }
    private int _currStateEndTime;
    /// <summary>
    /// A 32-bit int, so the time value must fit the int range.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currStateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currStateEndTime
    {
      get { return _currStateEndTime; }
      set { _currStateEndTime = value; }
    }
    private int _enterCaptureTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"enterCaptureTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enterCaptureTime
    {
      get { return _enterCaptureTime; }
      set { _enterCaptureTime = value; }
    }
    /// <summary>
    /// May be null even when captureInfos has items, since the two fields are encoded
    /// independently.
    /// </summary>
    private UnionDragonCaptureInfo _myCapture = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"myCapture", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionDragonCaptureInfo myCapture
    {
      get { return _myCapture; }
      set { _myCapture = value; }
    }
    /// <summary>
    /// Required int; zero is written like any other value, so an unset id and an id of zero look
    /// the same on the wire.
    /// </summary>
    private int _selectEnterCaptureId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"selectEnterCaptureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int selectEnterCaptureId
    {
      get { return _selectEnterCaptureId; }
      set { _selectEnterCaptureId = value; }
    }
    private int _signCaptureId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"signCaptureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signCaptureId
    {
      get { return _signCaptureId; }
      set { _signCaptureId = value; }
    }
    private int _signCaptureType;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"signCaptureType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int signCaptureType
    {
      get { return _signCaptureType; }
      set { _signCaptureType = value; }
    }
    /// <summary>
    /// Holds unknown fields so that a decode followed by an encode keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
