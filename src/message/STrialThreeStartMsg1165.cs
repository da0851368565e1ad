/*
 * Carries three required int fields, countDown, currTime and surplusTime, at tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialThreeStartMsg1165")]
  public partial class STrialThreeStartMsg1165 : global::ProtoBuf.IExtensible
  {
    public STrialThreeStartMsg1165() {}
    
    private int _countDown;
    /// <summary>
    /// These field names also appear in STrialOneStartMsg1158 but with different tags (countDown is
    /// 1 here and 2 there), so the bytes of one message do not decode correctly as the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countDown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDown
    {
      get { return _countDown; }
      set { _countDown = value; }
    }
    private int _currTime;
    /// <summary>
    /// The field is required, so a zero value is written rather than skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    private int _surplusTime;
    /// <summary>
    /// Any int is accepted; no relation to countDown or currTime is enforced.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
