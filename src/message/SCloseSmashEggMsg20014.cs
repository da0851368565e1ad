/*
 * Defines a protobuf-net contract with no fields of its own, so an instance encodes to zero bytes
 * apart from any captured unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCloseSmashEggMsg20014")]
  public partial class SCloseSmashEggMsg20014 : global::ProtoBuf.IExtensible
  {
    public SCloseSmashEggMsg20014() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
