/*
 * Protobuf-net contract with one optional string, roleName, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRueryFriendMsg282")]
  public partial class CRueryFriendMsg282 : global::ProtoBuf.IExtensible
  {
    public CRueryFriendMsg282() {}
    
    private string _roleName = "";
    /// <summary>
    /// The field is optional and defaults to the empty string, so protobuf-net skips it when
    /// roleName equals "". An empty name and an absent one therefore read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
