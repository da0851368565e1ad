/*
 * Carries two independent repeated fields: NpcAntiqueServiceInfo entries as field 1 and
 * NpcSellRecord entries as field 2. The two lists are written in field-number order and decoded
 * separately, so their lengths need not match and either may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseAntiqueSellMsg576")]
  public partial class SResponseAntiqueSellMsg576 : global::ProtoBuf.IExtensible
  {
    public SResponseAntiqueSellMsg576() {}
    
    /// <summary>
    /// Each entry becomes one length-delimited field-1 record, and an empty list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NpcAntiqueServiceInfo> _npcServiceInfo = new global::System.Collections.Generic.List<NpcAntiqueServiceInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"npcServiceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NpcAntiqueServiceInfo> npcServiceInfo
    {
      get { return _npcServiceInfo; }
    }
  
    /// <summary>
    /// Filled independently of the service list, with entries from the field-2 records appended in
    /// wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<NpcSellRecord> _sellRecord = new global::System.Collections.Generic.List<NpcSellRecord>();
    [global::ProtoBuf.ProtoMember(2, Name=@"sellRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<NpcSellRecord> sellRecord
    {
      get { return _sellRecord; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
