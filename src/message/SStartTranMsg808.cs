/*
 * A protobuf-net contract of five required fields: isBeTran (1), isInit (2), otherRoleId (3),
 * remainingTime (4) and roleId (5). All are written on every serialization, even when zero or
 * false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStartTranMsg808")]
  public partial class SStartTranMsg808 : global::ProtoBuf.IExtensible
  {
    public SStartTranMsg808() {}
    
    /// <summary>
    /// An int, not a bool, so values other than 0 and 1 pass through unchanged.
    /// </summary>
    private int _isBeTran;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isBeTran", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isBeTran
    {
      get { return _isBeTran; }
      set { _isBeTran = value; }
    }
    private bool _isInit;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isInit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isInit
    {
      get { return _isInit; }
      set { _isInit = value; }
    }
    /// <summary>
    /// Field 3, distinct from roleId in field 5; peers match them by number, so the two must not be
    /// renumbered.
    /// </summary>
    private int _otherRoleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"otherRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int otherRoleId
    {
      get { return _otherRoleId; }
      set { _otherRoleId = value; }
    }
    /// <summary>
    /// Varint encoded; a negative value takes ten bytes.
    /// </summary>
    private int _remainingTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"remainingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainingTime
    {
      get { return _remainingTime; }
      set { _remainingTime = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Receives fields outside this contract on read and writes them back on serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
