/*
 * Pairs two required integers as protobuf fields 1 and 2, so a receiver gets both values from one
 * message even when either is 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInterestUpgradeResultMsg242")]
  public partial class SInterestUpgradeResultMsg242 : global::ProtoBuf.IExtensible
  {
    public SInterestUpgradeResultMsg242() {}
    
    private int _interestId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"interestId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int interestId
    {
      get { return _interestId; }
      set { _interestId = value; }
    }
    /// <summary>
    /// Tag 2 identifies this value on the wire; renumbering it would make peers read it as a
    /// different or unknown field.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
