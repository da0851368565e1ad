/*
 * Result of buying a direct-sell entry. It echoes the required recharge id together with a
 * required success flag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBuyDirectSellResultMsg10003")]
  public partial class SBuyDirectSellResultMsg10003 : global::ProtoBuf.IExtensible
  {
    public SBuyDirectSellResultMsg10003() {}
    
    private int _rechargeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    /// <summary>
    /// Encoded as a varint 0 or 1, and because it is required, false is written rather than left
    /// out.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Keeps unknown fields from a sender, creating the store only on request.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
