/*
 * Declares CGetInstanceTokenStateMsg1333, a protobuf-net contract with no fields; the extension
 * object retains unrecognized wire fields so that they are written back out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetInstanceTokenStateMsg1333")]
  public partial class CGetInstanceTokenStateMsg1333 : global::ProtoBuf.IExtensible
  {
    public CGetInstanceTokenStateMsg1333() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
