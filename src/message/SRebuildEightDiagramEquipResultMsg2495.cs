/*
 * Returns a rebuilt equipment state: an optional EightDiagramEquipInfo, an optional equipId string
 * and a repeated list of int lockPropId values, as fields 1 to 3. The two optional members are
 * written only when they differ from their defaults, which are null and an empty string. The list
 * writes one entry per element.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRebuildEightDiagramEquipResultMsg2495")]
  public partial class SRebuildEightDiagramEquipResultMsg2495 : global::ProtoBuf.IExtensible
  {
    public SRebuildEightDiagramEquipResultMsg2495() {}
    
    /// <summary>
    /// Null until set, and a null value is skipped on write, so readers must handle null.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    /// <summary>
    /// A value equal to the default is left out, so an unset id reads back as that same default.
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    /// <summary>
    /// Not packed, so each int is written as its own tagged varint. For example, three ids cost
    /// three tags plus three values.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lockPropId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"lockPropId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lockPropId
    {
      get { return _lockPropId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
