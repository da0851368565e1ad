/*
 * Declares a protobuf-net contract with a required int currStar under tag 1 and a required long
 * lastTime under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateNewTranscriptMsg2341")]
  public partial class SUpdateNewTranscriptMsg2341 : global::ProtoBuf.IExtensible
  {
    public SUpdateNewTranscriptMsg2341() {}
    
    private int _currStar;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currStar
    {
      get { return _currStar; }
      set { _currStar = value; }
    }
    private long _lastTime;
    /// <summary>
    /// lastTime is a 64-bit long, so values beyond the int range, such as 3,000,000,000, still fit;
    /// under TwosComplement it is a varint of up to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
