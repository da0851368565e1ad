/*
 * Defines an empty protobuf-net message whose arrival alone is the signal.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGainGiftMsg1629")]
  public partial class SGainGiftMsg1629 : global::ProtoBuf.IExtensible
  {
    public SGainGiftMsg1629() {}
    
    /// <summary>
    /// Retains unrecognized fields so they survive a read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
