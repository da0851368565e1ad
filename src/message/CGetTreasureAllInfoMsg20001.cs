/*
 * Declares an empty protobuf-net message whose serialized form is zero bytes unless extension data
 * was captured.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetTreasureAllInfoMsg20001")]
  public partial class CGetTreasureAllInfoMsg20001 : global::ProtoBuf.IExtensible
  {
    public CGetTreasureAllInfoMsg20001() {}
    
    /// <summary>
    /// Filled lazily through Extensible.GetExtensionObject when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
