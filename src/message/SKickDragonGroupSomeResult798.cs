/*
 * Carries two required integers as protobuf fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SKickDragonGroupSomeResult798")]
  public partial class SKickDragonGroupSomeResult798 : global::ProtoBuf.IExtensible
  {
    public SKickDragonGroupSomeResult798() {}
    
    /// <summary>
    /// Always written, including when 0, because IsRequired is true.
    /// </summary>
    private int _beKickedRokeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beKickedRokeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beKickedRokeId
    {
      get { return _beKickedRokeId; }
      set { _beKickedRokeId = value; }
    }
    /// <summary>
    /// Both integers use TwosComplement, the plain varint form, so -1 would take ten bytes and 1 a
    /// single byte.
    /// </summary>
    private int _kickResult;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"kickResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int kickResult
    {
      get { return _kickResult; }
      set { _kickResult = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
