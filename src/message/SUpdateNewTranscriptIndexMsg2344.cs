/*
 * Declares a protobuf-net contract with two required ints, currIndex under tag 1 and sumIndex
 * under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateNewTranscriptIndexMsg2344")]
  public partial class SUpdateNewTranscriptIndexMsg2344 : global::ProtoBuf.IExtensible
  {
    public SUpdateNewTranscriptIndexMsg2344() {}
    
    /// <summary>
    /// Nothing here ties currIndex to sumIndex; any bound such as currIndex not exceeding sumIndex
    /// has to be checked by whoever reads the message.
    /// </summary>
    private int _currIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currIndex
    {
      get { return _currIndex; }
      set { _currIndex = value; }
    }
    private int _sumIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sumIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sumIndex
    {
      get { return _sumIndex; }
      set { _sumIndex = value; }
    }
    /// <summary>
    /// Keeps wire fields with no matching tag so they are written back out on re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
