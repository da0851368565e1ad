/*
 * Defines a protobuf-net contract whose only field is a repeated int list functionId under tag 1,
 * with an extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCloseFunctionMsg2587")]
  public partial class SCloseFunctionMsg2587 : global::ProtoBuf.IExtensible
  {
    public SCloseFunctionMsg2587() {}
    
    /// <summary>
    /// Not packed, so each id carries its own key: ids 5 and 7 encode as 08 05 08 07, and decoding
    /// appends to this readonly list.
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
