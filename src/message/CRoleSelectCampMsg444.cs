/*
 * Protobuf-net contract carrying two ints, camp at tag 1 and roleId at tag 2. Both are required,
 * so each is written even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRoleSelectCampMsg444")]
  public partial class CRoleSelectCampMsg444 : global::ProtoBuf.IExtensible
  {
    public CRoleSelectCampMsg444() {}
    
    private int _camp;
    /// <summary>
    /// Uses a plain varint encoding. A camp of 3 takes one byte after the tag, while a negative
    /// value is sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"camp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int camp
    {
      get { return _camp; }
      set { _camp = value; }
    }
    private int _roleId;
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
