/*
 * Packs two optional strings, gid at tag 1 and pid at tag 2, into the protobuf-net contract
 * CReqAdvertisingList1534; both start empty, and empty values are left off the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAdvertisingList1534")]
  public partial class CReqAdvertisingList1534 : global::ProtoBuf.IExtensible
  {
    public CReqAdvertisingList1534() {}
    
    private string _gid = "";
    /// <summary>
    /// DefaultValue("") with IsRequired false means an empty gid is not written, and a reader that
    /// finds no tag 1 keeps the "" initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gid
    {
      get { return _gid; }
      set { _gid = value; }
    }
    private string _pid = "";
    /// <summary>
    /// Follows the same rule as gid, so an instance with both strings empty encodes to zero bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pid
    {
      get { return _pid; }
      set { _pid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
