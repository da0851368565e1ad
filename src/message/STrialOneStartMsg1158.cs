/*
 * Describes a start state in one protobuf-net message: three repeated int lists (avtivedOrganList,
 * organList and triggeredOrganList), six required int values and a required float ratio. Tags run
 * from 1 to 10 in the alphabetical order of the field names. A new member needs an unused tag so
 * that old payloads still decode into the same properties.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialOneStartMsg1158")]
  public partial class STrialOneStartMsg1158 : global::ProtoBuf.IExtensible
  {
    public STrialOneStartMsg1158() {}
    
    /// <summary>
    /// Repeated int varints with one key per element, since the field is not packed; decoding
    /// appends to this list, which starts empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _avtivedOrganList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"avtivedOrganList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> avtivedOrganList
    {
      get { return _avtivedOrganList; }
    }
  
    private int _countDown;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"countDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDown
    {
      get { return _countDown; }
      set { _countDown = value; }
    }
    private int _currActiveOrgan;
    /// <summary>
    /// A single int, separate from the lists; nothing here checks that it appears in
    /// avtivedOrganList or organList.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currActiveOrgan", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currActiveOrgan
    {
      get { return _currActiveOrgan; }
      set { _currActiveOrgan = value; }
    }
    private int _currActiveOrganCountDown;
    /// <summary>
    /// A separate tag from countDown at tag 2; no code in this class links the two timers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currActiveOrganCountDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currActiveOrganCountDown
    {
      get { return _currActiveOrganCountDown; }
      set { _currActiveOrganCountDown = value; }
    }
    private int _currTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private int _instanceId;
    /// <summary>
    /// Required int, so 0 is written too; a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _organList = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The property has no setter, like the other lists; to replace the contents, use Clear and
    /// then AddRange.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"organList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> organList
    {
      get { return _organList; }
    }
  
    private float _ratio;
    /// <summary>
    /// Four-byte fixed float; the field is required, so 0.0 is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float ratio
    {
      get { return _ratio; }
      set { _ratio = value; }
    }
    private int _surplusTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _triggeredOrganList = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Last tag, 10; the same value can appear in more than one of the three lists, since each is a
    /// plain List&lt;int&gt;.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"triggeredOrganList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> triggeredOrganList
    {
      get { return _triggeredOrganList; }
    }
  
    /// <summary>
    /// Keeps unknown tags so they are written back when the message is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
