/*
 * Holds three required integers, captureId, result and currNum (tags 1 to 3), which are always
 * written, and an optional signType (tag 4) that is dropped when 0. Unknown tags read from the
 * wire are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSignDragonBattleResultMsg1288")]
  public partial class SSignDragonBattleResultMsg1288 : global::ProtoBuf.IExtensible {
    public SSignDragonBattleResultMsg1288() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId {
      get { return _captureId; }
      set { _captureId = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// currNum is required, so a count of 0 is still sent, as key 0x18 and byte 0x00.
    /// </summary>
    private int _currNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currNum {
      get { return _currNum; }
      set { _currNum = value; }
    }
    /// <summary>
    /// Because signType omits 0, a reader cannot tell whether the sender set it to 0 or left it
    /// out. The field initializer keeps it at 0 when absent.
    /// </summary>
    private int _signType = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"signType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int signType {
      get { return _signType; }
      set { _signType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
