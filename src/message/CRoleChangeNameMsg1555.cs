/*
 * Protobuf-net request contract carrying one optional string, newName, as field 1, which starts as
 * the empty string.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRoleChangeNameMsg1555")]
  public partial class CRoleChangeNameMsg1555 : global::ProtoBuf.IExtensible
  {
    public CRoleChangeNameMsg1555() {}
    
    private string _newName = "";
    /// <summary>
    /// Optional with a declared default of "": when newName equals that default it is left off the
    /// wire, and a reader then keeps the initial "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"newName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string newName
    {
      get { return _newName; }
      set { _newName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
