/*
 * Field-less protobuf-net contract whose body is empty on the wire, except for unrecognized fields
 * it captured on an earlier read and writes back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqMarryMainMsg1618")]
  public partial class CReqMarryMainMsg1618 : global::ProtoBuf.IExtensible
  {
    public CReqMarryMainMsg1618() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
