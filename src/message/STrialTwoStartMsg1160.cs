/*
 * Five required int fields, coolingTime, countDown, currIntegral, currTime and surplusTime, sit at
 * tags 1 to 5 in alphabetical order, each as a varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialTwoStartMsg1160")]
  public partial class STrialTwoStartMsg1160 : global::ProtoBuf.IExtensible
  {
    public STrialTwoStartMsg1160() {}
    
    private int _coolingTime;
    /// <summary>
    /// The field is required, so 0 is still written; a negative value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"coolingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int coolingTime
    {
      get { return _coolingTime; }
      set { _coolingTime = value; }
    }
    private int _countDown;
    /// <summary>
    /// Separate from coolingTime; nothing here relates the two timers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"countDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDown
    {
      get { return _countDown; }
      set { _countDown = value; }
    }
    private int _currIntegral;
    /// <summary>
    /// STrialTwoIntegralUpdateMsg1161 has a currIntegral field too, but there it sits at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currIntegral
    {
      get { return _currIntegral; }
      set { _currIntegral = value; }
    }
    private int _currTime;
    /// <summary>
    /// Carried as an int varint; this message does not fix its units or its epoch.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private int _surplusTime;
    /// <summary>
    /// Last tag, 5; a new field needs tag 6 or higher so that existing payloads stay valid.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
