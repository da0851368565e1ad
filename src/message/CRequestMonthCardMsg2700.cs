/*
 * Protobuf-net request contract with no fields, producing an empty body; fields it does not
 * recognise are retained in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMonthCardMsg2700")]
  public partial class CRequestMonthCardMsg2700 : global::ProtoBuf.IExtensible
  {
    public CRequestMonthCardMsg2700() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
