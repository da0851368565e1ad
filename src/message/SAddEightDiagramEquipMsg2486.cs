/*
 * Wraps one required EightDiagramEquipInfo and an optional addType. The nested message is written
 * as a length-prefixed sub-message under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddEightDiagramEquipMsg2486")]
  public class SAddEightDiagramEquipMsg2486 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// _diagramEquip starts null until assigned, and nothing in this class creates it.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip;
    private int? _addType = default(int?);
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    /// <summary>
    /// An addType of 0 and an unset addType both read back as 0, because the getter maps null to 0
    /// and a 0 is not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"addType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int addType
    {
      get { return _addType ?? default(int); }
      set { _addType = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
