/*
 * Carries two optional strings, extrareward and reward, a repeated list of ActivityQuestionInfo
 * messages and a required int qId, with tags 1 to 4. protobuf-net writes the fields in tag order
 * and skips empty strings and an empty list, so only qId is guaranteed to be on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SActivityQuestionResultMsg20100")]
  public partial class SActivityQuestionResultMsg20100 : global::ProtoBuf.IExtensible
  {
    public SActivityQuestionResultMsg20100() {}
    
    private string _extrareward = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"extrareward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string extrareward
    {
      get { return _extrareward; }
      set { _extrareward = value; }
    }
    /// <summary>
    /// Each ActivityQuestionInfo is written as its own length-prefixed entry under key 0x12; on
    /// read the items are appended to this pre-built list, so the list is empty, not null, when
    /// none arrive.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ActivityQuestionInfo> _infos = new global::System.Collections.Generic.List<ActivityQuestionInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ActivityQuestionInfo> infos
    {
      get { return _infos; }
    }
  
    private int _qId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"qId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int qId
    {
      get { return _qId; }
      set { _qId = value; }
    }
    /// <summary>
    /// reward follows the same rule as extrareward: an empty string is not sent, so the receiver
    /// cannot tell empty from absent.
    /// </summary>
    private string _reward = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
