/*
 * Protobuf-net contract carrying a single required int, callCd, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonWarLeaderCallResultMsg1229")]
  public partial class SDragonWarLeaderCallResultMsg1229 : global::ProtoBuf.IExtensible
  {
    public SDragonWarLeaderCallResultMsg1229() {}
    
    /// <summary>
    /// Encoded as a varint after key byte 8. The value 0 is still sent because IsRequired is true,
    /// and negative values take ten bytes.
    /// </summary>
    private int _callCd;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"callCd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int callCd
    {
      get { return _callCd; }
      set { _callCd = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
