/*
 * Wraps one optional Avatar message for protobuf-net, written as a length-prefixed nested message
 * under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleAvatorMsg253")]
  public partial class SRoleAvatorMsg253 : global::ProtoBuf.IExtensible
  {
    public SRoleAvatorMsg253() {}
    
    /// <summary>
    /// Stays null when the field is absent from the input, so readers must check it before use; a
    /// null value is simply not written.
    /// </summary>
    private Avatar _avatar = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
