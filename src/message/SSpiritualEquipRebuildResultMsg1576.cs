/*
 * A protobuf-net contract whose only field is an optional nested EquipItemInfo, equipInfo, under
 * field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSpiritualEquipRebuildResultMsg1576")]
  public partial class SSpiritualEquipRebuildResultMsg1576 : global::ProtoBuf.IExtensible
  {
    public SSpiritualEquipRebuildResultMsg1576() {}
    
    /// <summary>
    /// Null until set and skipped on write while null; readers must handle a message that leaves it
    /// null.
    /// </summary>
    private EquipItemInfo _equipInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EquipItemInfo equipInfo
    {
      get { return _equipInfo; }
      set { _equipInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
