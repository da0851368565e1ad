/*
 * Protobuf-net contract with three required ints: startType at tag 1, transcriptid at tag 2 and
 * type at tag 3. Because they are required, each is written even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSatrtNormalTranscriptMsg2330")]
  public partial class CSatrtNormalTranscriptMsg2330 : global::ProtoBuf.IExtensible
  {
    public CSatrtNormalTranscriptMsg2330() {}
    
    private int _startType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"startType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int startType
    {
      get { return _startType; }
      set { _startType = value; }
    }
    private int _transcriptid;
    /// <summary>
    /// Tags, not property order, define the wire layout, so renumbering transcriptid or type breaks
    /// messages exchanged with peers that use the old numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"transcriptid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int transcriptid
    {
      get { return _transcriptid; }
      set { _transcriptid = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
