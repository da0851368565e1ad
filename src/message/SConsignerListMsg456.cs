/*
 * Defines a protobuf-net contract whose only field is a repeated ConsignerInfo list under tag 1,
 * with an extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SConsignerListMsg456")]
  public partial class SConsignerListMsg456 : global::ProtoBuf.IExtensible
  {
    public SConsignerListMsg456() {}
    
    /// <summary>
    /// No setter, so the serializer adds to this instance on read, and an empty list is sent as no
    /// bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ConsignerInfo> _consigners = new global::System.Collections.Generic.List<ConsignerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"consigners", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ConsignerInfo> consigners
    {
      get { return _consigners; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
