/*
 * Carries one required int named countdown as a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SFirstRechargeCountdown2532")]
  public partial class SFirstRechargeCountdown2532 : global::ProtoBuf.IExtensible
  {
    public SFirstRechargeCountdown2532() {}
    
    /// <summary>
    /// An int varint written even at zero; for example, 300 encodes as 0xAC 0x02 after the 0x08
    /// key.
    /// </summary>
    private int _countdown;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countdown", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countdown
    {
      get { return _countdown; }
      set { _countdown = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
