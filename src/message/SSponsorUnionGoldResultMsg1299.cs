/*
 * Holds a required sponsorType (tag 1), a required bool result (tag 2) and an optional
 * currUnionGold (tag 3) that is dropped when 0. Unknown tags are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSponsorUnionGoldResultMsg1299")]
  public partial class SSponsorUnionGoldResultMsg1299 : global::ProtoBuf.IExtensible {
    public SSponsorUnionGoldResultMsg1299() {}
    
    private int _sponsorType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sponsorType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sponsorType {
      get { return _sponsorType; }
      set { _sponsorType = value; }
    }
    private bool _result;
    /// <summary>
    /// result is a bool written as varint 0 or 1 under key 0x10. It is present even when false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// currUnionGold reads back as 0 both when 0 was sent and when the tag is missing. A reader
    /// therefore cannot use it alone to tell whether a gold value was sent.
    /// </summary>
    private int _currUnionGold = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currUnionGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int currUnionGold {
      get { return _currUnionGold; }
      set { _currUnionGold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
