/*
 * Wraps an optional nested NearRoleInfo with two required integers, itemId and helpId, as a
 * protobuf-net contract. The nested role is written only when it is not null, and unknown fields
 * are retained in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MonthCardHelpInfo")]
  public partial class MonthCardHelpInfo : global::ProtoBuf.IExtensible
  {
    public MonthCardHelpInfo() {}
    
    /// <summary>
    /// Stays null when the message carries no field 1, so consumers must test it before reading its
    /// members.
    /// </summary>
    private NearRoleInfo _roleInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public NearRoleInfo roleInfo
    {
      get { return _roleInfo; }
      set { _roleInfo = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    /// <summary>
    /// Required: emitted as key 0x18 followed by the varint, even when the value is 0.
    /// </summary>
    private int _helpId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"helpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int helpId
    {
      get { return _helpId; }
      set { _helpId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
