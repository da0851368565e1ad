/*
 * A protobuf-net contract whose only field is a repeated list of StartersResultInfo entries, info,
 * under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStartersResultMsg545")]
  public partial class SStartersResultMsg545 : global::ProtoBuf.IExtensible
  {
    public SStartersResultMsg545() {}
    
    /// <summary>
    /// Never null because it is created with the object and readonly; the deserializer appends
    /// entries in wire order, and an empty list is not written.
    /// </summary>
    private readonly global::System.Collections.Generic.List<StartersResultInfo> _info = new global::System.Collections.Generic.List<StartersResultInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<StartersResultInfo> info
    {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
