/*
 * Declares a protobuf-net contract whose one serialized member is a repeated list of FunctionData
 * under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateNewFunctionMsg438")]
  public partial class SUpdateNewFunctionMsg438 : global::ProtoBuf.IExtensible
  {
    public SUpdateNewFunctionMsg438() {}
    
    /// <summary>
    /// The read-only list is filled rather than replaced: each FunctionData is written as its own
    /// length-prefixed entry, and an empty list leaves the message with no declared fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FunctionData> _functionData = new global::System.Collections.Generic.List<FunctionData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"functionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FunctionData> functionData
    {
      get { return _functionData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
