/*
 * Carries two required integers, captureId (tag 1) and maxMoney (tag 2), both written on every
 * serialization even when 0.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCaptureCurrAuctionMoneyMsg1285")]
  public partial class SCaptureCurrAuctionMoneyMsg1285 : global::ProtoBuf.IExtensible {
    public SCaptureCurrAuctionMoneyMsg1285() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// maxMoney is a signed 32-bit int with varint encoding. For example, 1000 encodes as 0xE8 0x07
    /// after key 0x10, and any negative value takes ten bytes.
    /// </summary>
    private int _maxMoney;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxMoney {
      get { return _maxMoney; }
      set { _maxMoney = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
