/*
 * Reports a result through two required integers, functionId and sysId, a required bool result,
 * and an optional TempletStrengthenInfo object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletStrengthenOrGradeResultMsg2001")]
  public partial class STempletStrengthenOrGradeResultMsg2001 : global::ProtoBuf.IExtensible
  {
    public STempletStrengthenOrGradeResultMsg2001() {}
    
    private int _functionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    private bool _result;
    /// <summary>
    /// Written even when false. Both a failure result and a success result reach the peer with tag
    /// 2.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _sysId;
    /// <summary>
    /// sysId is tag 3 and required. A value of 0 is written explicitly rather than left to a
    /// default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// Starts null and stays null unless tag 4 is present in the input. A null value is not
    /// written. The field is optional, unlike the three fields before it, so a reader must check
    /// for null.
    /// </summary>
    private TempletStrengthenInfo _templetStrengthenInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"templetStrengthenInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TempletStrengthenInfo templetStrengthenInfo
    {
      get { return _templetStrengthenInfo; }
      set { _templetStrengthenInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps fields with tags other than 1 to 4 so they are preserved when the message is written
    /// again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
