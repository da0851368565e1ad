/*
 * Protobuf-net contract with one required integer, interestId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CInterestUpgradeMsg241")]
  public partial class CInterestUpgradeMsg241 : global::ProtoBuf.IExtensible
  {
    public CInterestUpgradeMsg241() {}
    
    /// <summary>
    /// Sent as key 08 plus a plain varint, so an interestId of 130 encodes as 08 82 01; 0 is still
    /// written.
    /// </summary>
    private int _interestId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"interestId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interestId
    {
      get { return _interestId; }
      set { _interestId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
