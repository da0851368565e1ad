/*
 * Message whose only field is a repeated list of IntIntKeyVal entries at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STurnJobConditionInfoMsg1984")]
  public partial class STurnJobConditionInfoMsg1984 : global::ProtoBuf.IExtensible
  {
    public STurnJobConditionInfoMsg1984() {}
    
    /// <summary>
    /// This is a list, not a dictionary: entries with the same key are kept as separate items in
    /// wire order, and decoding appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _apList = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(1, Name=@"apList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> apList
    {
      get { return _apList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
