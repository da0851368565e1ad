/*
 * Protobuf-net contract with one required int, indexType, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSendAllApplayMsg270")]
  public partial class CSendAllApplayMsg270 : global::ProtoBuf.IExtensible
  {
    public CSendAllApplayMsg270() {}
    
    private int _indexType;
    /// <summary>
    /// Because it is required, protobuf-net writes it even when it is zero, so an unset indexType
    /// still goes out as 0 rather than being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"indexType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexType
    {
      get { return _indexType; }
      set { _indexType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
