/*
 * Carries three values under protobuf-net tags 1 to 3: two required ints that are written on every
 * serialize, with an optional string between them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SysRedPacketInfo")]
  public partial class SysRedPacketInfo : global::ProtoBuf.IExtensible
  {
    public SysRedPacketInfo() {}
    
    private int _modelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// Starts as "" and carries the matching DefaultValue, so protobuf-net skips it while it equals
    /// "". An empty id then costs no bytes, and a message without tag 2 leaves it at "".
    /// </summary>
    private string _redPacketId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"redPacketId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string redPacketId
    {
      get { return _redPacketId; }
      set { _redPacketId = value; }
    }
    /// <summary>
    /// TwosComplement is a plain varint: a value from 0 to 127 takes one byte, while any negative
    /// value takes ten.
    /// </summary>
    private int _surplusTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"surplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int surplusTime
    {
      get { return _surplusTime; }
      set { _surplusTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
