/*
 * Defines a message with no fields, so its encoded body is empty and only its type carries
 * meaning.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGMWorldQuestionCloseMsg2458")]
  public partial class SGMWorldQuestionCloseMsg2458 : global::ProtoBuf.IExtensible
  {
    public SGMWorldQuestionCloseMsg2458() {}
    
    /// <summary>
    /// Keeps any unknown fields read from the wire.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
