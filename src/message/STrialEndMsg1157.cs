/*
 * Groups five fields: the required ints currTime and endDate, a required float leaveCountDown, an
 * optional string param, and a repeated list of AtInstanceDropItems under reward.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialEndMsg1157")]
  public partial class STrialEndMsg1157 : global::ProtoBuf.IExtensible
  {
    public STrialEndMsg1157() {}
    
    private int _currTime;
    /// <summary>
    /// currTime and endDate are both plain int varints; nothing here checks their order or their
    /// units.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private int _endDate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endDate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endDate
    {
      get { return _endDate; }
      set { _endDate = value; }
    }
    private float _leaveCountDown;
    /// <summary>
    /// FixedSize writes the float as four raw bytes; the field is required, so 0.0 is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"leaveCountDown", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float leaveCountDown
    {
      get { return _leaveCountDown; }
      set { _leaveCountDown = value; }
    }
    private string _param = "";
    /// <summary>
    /// Defaults to "" and is left out of the output when it equals that default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string param
    {
      get { return _param; }
      set { _param = value; }
    }
    /// <summary>
    /// Repeated sub-messages under tag 5; the list starts empty, and decoding appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _reward = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(5, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> reward
    {
      get { return _reward; }
    }
  
    /// <summary>
    /// Unknown tags are kept here so that serializing the message again writes them back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
