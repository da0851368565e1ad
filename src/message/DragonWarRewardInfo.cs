/*
 * Holds a captureId and a battleResult that are always written (tags 1 and 2), an optional
 * captureState that is omitted when 0 (tag 3), and an optional nested message.ItemPair under tag
 * 4. SSendDragonWarRewardResultMsg1293 carries a list of these.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonWarRewardInfo")]
  public partial class DragonWarRewardInfo : global::ProtoBuf.IExtensible {
    public DragonWarRewardInfo() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    private int _battleResult;
    /// <summary>
    /// battleResult is required, so a 0 result is still present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleResult {
      get { return _battleResult; }
      set { _battleResult = value; }
    }
    private int _captureState = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"captureState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int captureState {
      get { return _captureState; }
      set { _captureState = value; }
    }
    /// <summary>
    /// items starts null, and with DefaultValue(null) nothing is written for tag 4 while it stays
    /// null. On read it stays null unless tag 4 is present, so callers must check it before use.
    /// </summary>
    private message.ItemPair _items = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.ItemPair items {
      get { return _items; }
      set { _items = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
