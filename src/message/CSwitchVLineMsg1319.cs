/*
 * Protobuf-net contract with a single required int, lineIndex, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSwitchVLineMsg1319")]
  public partial class CSwitchVLineMsg1319 : global::ProtoBuf.IExtensible
  {
    public CSwitchVLineMsg1319() {}
    
    private int _lineIndex;
    /// <summary>
    /// lineIndex is written even at zero, so a lineIndex of 0 is sent explicitly as tag 1 followed
    /// by a zero byte, two bytes in all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lineIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lineIndex
    {
      get { return _lineIndex; }
      set { _lineIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
