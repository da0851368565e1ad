/*
 * Carries a repeated list of integers named functionId as protobuf field 1. The list is readonly
 * and starts empty, so a message with no ids decodes to an empty list, not null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenNewFunctionMsg437")]
  public partial class SOpenNewFunctionMsg437 : global::ProtoBuf.IExtensible
  {
    public SOpenNewFunctionMsg437() {}
    
    /// <summary>
    /// Each element is written with its own tag, because IsPacked is not set.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _functionId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> functionId
    {
      get { return _functionId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
