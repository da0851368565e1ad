/*
 * Carries two required int counts, notReadNum under tag 1 and totalNum under tag 2, both
 * varint-encoded; because they are required, each is written even when it is 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspContactApplyNum1659")]
  public partial class SRspContactApplyNum1659 : global::ProtoBuf.IExtensible
  {
    public SRspContactApplyNum1659() {}
    
    /// <summary>
    /// Under TwosComplement a negative value encodes as a ten-byte varint, while 0 to 127 takes one
    /// byte.
    /// </summary>
    private int _notReadNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"notReadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int notReadNum
    {
      get { return _notReadNum; }
      set { _notReadNum = value; }
    }
    private int _totalNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"totalNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalNum
    {
      get { return _totalNum; }
      set { _totalNum = value; }
    }
    /// <summary>
    /// Keeps fields with unknown tags so they survive a round trip; the storage is created only
    /// when asked for with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
