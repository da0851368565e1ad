/*
 * Describes one battle-history entry as a protobuf-net message, with two nested PVPRoleInfo
 * messages under tags 1 and 2, a win flag under tag 3 and a 64-bit time under tag 4. Decoding
 * creates an instance through the parameterless constructor and fills it through the property
 * setters. The two role references start as null and stay null when their tags are missing from
 * the input.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PVPHistoryBattleInfo")]
  public partial class PVPHistoryBattleInfo : global::ProtoBuf.IExtensible
  {
    public PVPHistoryBattleInfo() {}
    
    /// <summary>
    /// A null value is not written; any other value is encoded as key 0x0A ((1&lt;&lt;3)|2)
    /// followed by a length-prefixed PVPRoleInfo body.
    /// </summary>
    private PVPRoleInfo _targetInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PVPRoleInfo targetInfo
    {
      get { return _targetInfo; }
      set { _targetInfo = value; }
    }
    private PVPRoleInfo _roleInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PVPRoleInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    /// <summary>
    /// The member is required, so false is still written, as 0x18 0x00, and is never left out.
    /// </summary>
    private bool _iswin;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"iswin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool iswin
    {
      get { return _iswin; }
      set { _iswin = value; }
    }
    private long _battleTime;
    /// <summary>
    /// TwosComplement is a plain varint: values below 128 take one byte after the key, while any
    /// negative value takes 10.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"battleTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleTime
    {
      get { return _battleTime; }
      set { _battleTime = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so that decoding and then re-encoding
    /// keeps them; GetExtensionObject creates the store only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
