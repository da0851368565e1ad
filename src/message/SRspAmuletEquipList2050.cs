/*
 * Carries one repeated list of AmuletEquipTabInfo for protobuf-net; an empty list writes no bytes
 * for field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspAmuletEquipList2050")]
  public partial class SRspAmuletEquipList2050 : global::ProtoBuf.IExtensible
  {
    public SRspAmuletEquipList2050() {}
    
    /// <summary>
    /// readonly, so a reader appends into this same instance and it is never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AmuletEquipTabInfo> _tab = new global::System.Collections.Generic.List<AmuletEquipTabInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"tab", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AmuletEquipTabInfo> tab
    {
      get { return _tab; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
