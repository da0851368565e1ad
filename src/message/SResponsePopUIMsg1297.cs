/*
 * Carries one repeated list of integers, ids, under tag 1. Unknown tags read from the wire are
 * kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponsePopUIMsg1297")]
  public partial class SResponsePopUIMsg1297 : global::ProtoBuf.IExtensible {
    public SResponsePopUIMsg1297() {}
    
    /// <summary>
    /// The list is not marked packed, so each id is written with its own key byte 0x08 and varint.
    /// For example, ids [3, 5] become 08 03 08 05. The list is never null, and reading appends to
    /// it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ids {
      get { return _ids; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
