/*
 * A protobuf-net contract that declares no fields. A new instance serializes to zero bytes, and
 * any unknown fields met while reading are kept in extensionObject so they can be written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLastPartyActiveListMsg853")]
  public partial class CLastPartyActiveListMsg853 : global::ProtoBuf.IExtensible
  {
    public CLastPartyActiveListMsg853() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
