/*
 * Protobuf-net contract carrying one required integer, moversId, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestAchievementMsg548")]
  public partial class CRequestAchievementMsg548 : global::ProtoBuf.IExtensible
  {
    public CRequestAchievementMsg548() {}
    
    private int _moversId;
    /// <summary>
    /// Required, so moversId is always written, even at 0; values up to 127 take one varint byte
    /// after the one-byte key.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"moversId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moversId
    {
      get { return _moversId; }
      set { _moversId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
