/*
 * Pairs an optional string petId at tag 1 with a required int roleId at tag 2 in the protobuf-net
 * contract CReqGhostPetInfo1222, with an extension store for fields it does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqGhostPetInfo1222")]
  public partial class CReqGhostPetInfo1222 : global::ProtoBuf.IExtensible
  {
    public CReqGhostPetInfo1222() {}
    
    private string _petId = "";
    /// <summary>
    /// Defaulted to "" and not required, so an empty petId is omitted on write and comes back as ""
    /// when read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _roleId;
    /// <summary>
    /// Required, so roleId is written even when it is 0, even when petId is left off the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
