/*
 * Defines the protobuf-net contract CRecall1935, which holds a GoodsParameterMsg as optional field
 * 1 and keeps any unrecognised wire fields in an extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRecall1935")]
  public partial class CRecall1935 : global::ProtoBuf.IExtensible
  {
    public CRecall1935() {}
    
    /// <summary>
    /// Starts null, and protobuf-net writes nothing for a null member, so field 1 stays off the
    /// wire until param is assigned.
    /// </summary>
    private GoodsParameterMsg _param = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public GoodsParameterMsg param
    {
      get { return _param; }
      set { _param = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
