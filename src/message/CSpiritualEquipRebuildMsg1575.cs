/*
 * Protobuf-net contract with an optional string, equipId, at tag 1 and a repeated int list,
 * lockedPropIndexes, at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSpiritualEquipRebuildMsg1575")]
  public partial class CSpiritualEquipRebuildMsg1575 : global::ProtoBuf.IExtensible
  {
    public CSpiritualEquipRebuildMsg1575() {}
    
    private string _equipId = "";
    /// <summary>
    /// equipId is skipped on the wire when it equals the empty default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _lockedPropIndexes = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The list is not packed, so each index gets its own tag-2 varint. Locking indexes 0 and 2
    /// writes two entries, and an empty list writes none. The list has no setter, so callers fill
    /// it with Add.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"lockedPropIndexes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lockedPropIndexes
    {
      get { return _lockedPropIndexes; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
