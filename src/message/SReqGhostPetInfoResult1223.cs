/*
 * Returns three required integers and an optional nested GhostPetSimpleInfo for protobuf-net; the
 * integers always appear on the wire while the nested object is written only when set.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqGhostPetInfoResult1223")]
  public partial class SReqGhostPetInfoResult1223 : global::ProtoBuf.IExtensible
  {
    public SReqGhostPetInfoResult1223() {}
    
    private int _activeFetter;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activeFetter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeFetter
    {
      get { return _activeFetter; }
      set { _activeFetter = value; }
    }
    /// <summary>
    /// A length-prefixed sub-message under tag 2 when non-null; if the sender leaves it null,
    /// readers get null and must check before use.
    /// </summary>
    private GhostPetSimpleInfo _petInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public GhostPetSimpleInfo petInfo
    {
      get { return _petInfo; }
      set { _petInfo = value; }
    }
    /// <summary>
    /// Tag 3 follows the nested tag 2; each tag number must stay fixed, since peers match fields by
    /// number rather than by order or name.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
