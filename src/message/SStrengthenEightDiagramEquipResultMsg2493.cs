/*
 * A protobuf-net contract returning an optional nested EightDiagramEquipInfo (field 1) and an
 * optional equipId string (field 2); neither field is required, so a message may carry either,
 * both or none.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStrengthenEightDiagramEquipResultMsg2493")]
  public partial class SStrengthenEightDiagramEquipResultMsg2493 : global::ProtoBuf.IExtensible
  {
    public SStrengthenEightDiagramEquipResultMsg2493() {}
    
    /// <summary>
    /// Null unless set, and omitted on write while null.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    /// <summary>
    /// An empty string matches the DefaultValue and is left off the wire; equipId is a string, not
    /// a number.
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
