/*
 * Defines a protobuf-net message with one get-only repeated list of GoodsParameterMsg as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMyselfRecord1938")]
  public partial class SMyselfRecord1938 : global::ProtoBuf.IExtensible
  {
    public SMyselfRecord1938() {}
    
    /// <summary>
    /// Created with the object, so it is never null. A read appends each decoded entry in order,
    /// and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoodsParameterMsg> _info = new global::System.Collections.Generic.List<GoodsParameterMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoodsParameterMsg> info
    {
      get { return _info; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
