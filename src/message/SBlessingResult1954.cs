/*
 * Carries the outcome of a blessing action: one optional nested BlessInfo record and five required
 * scalars, covering two counts, a time value, a result flag and a role id. Field numbers follow
 * the alphabetical order of the member names, so a new member needs a fresh number above 6 to keep
 * the existing numbers stable.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlessingResult1954")]
  public partial class SBlessingResult1954 : global::ProtoBuf.IExtensible
  {
    public SBlessingResult1954() {}
    
    private int _beBlessNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beBlessNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beBlessNum
    {
      get { return _beBlessNum; }
      set { _beBlessNum = value; }
    }
    /// <summary>
    /// This is the only nested member. It may be null after a read if the sender omitted it, while
    /// the int and bool members fall back to 0 and false.
    /// </summary>
    private BlessInfo _blessInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"blessInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BlessInfo blessInfo
    {
      get { return _blessInfo; }
      set { _blessInfo = value; }
    }
    private int _blessNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"blessNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int blessNum
    {
      get { return _blessNum; }
      set { _blessNum = value; }
    }
    /// <summary>
    /// An int time value, so it is bounded by the Int32 range; its unit is not stated here.
    /// </summary>
    private int _myLastTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"myLastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int myLastTime
    {
      get { return _myLastTime; }
      set { _myLastTime = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Sent as a varint, so a negative role id would cost ten bytes.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
