/*
 * Carries an int id, a bool outcome and an int count through protobuf-net, all three required and
 * numbered 1 to 3 in alphabetical order of their names; changing a number breaks reading by any
 * peer still using the old one.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRewardRecoveryResultMsg1078")]
  public partial class SRewardRecoveryResultMsg1078 : global::ProtoBuf.IExtensible
  {
    public SRewardRecoveryResultMsg1078() {}
    
    private int _activityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _surplusTimes;
    /// <summary>
    /// A count of -1 would cost ten bytes under TwosComplement; counts from 0 to 127 take one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"surplusTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTimes
    {
      get { return _surplusTimes; }
      set { _surplusTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
