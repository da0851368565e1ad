/*
 * Carries an optional string and two required ints for protobuf-net; the string is skipped while
 * it equals its declared default, the ints are always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleRechargeResultMsg1076")]
  public partial class SRoleRechargeResultMsg1076 : global::ProtoBuf.IExtensible
  {
    public SRoleRechargeResultMsg1076() {}
    
    /// <summary>
    /// Kept in step with the DefaultValue below, so a value skipped on write reads back identically
    /// on the other side.
    /// </summary>
    private string _orderId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string orderId
    {
      get { return _orderId; }
      set { _orderId = value; }
    }
    private int _rechargeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    private int _rechargeRatio;
    /// <summary>
    /// Int varint: a ratio of 100 takes one byte, 10000 takes two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rechargeRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeRatio
    {
      get { return _rechargeRatio; }
      set { _rechargeRatio = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
