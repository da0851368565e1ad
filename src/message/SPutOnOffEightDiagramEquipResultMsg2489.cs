/*
 * Carries a required putType and result, plus an optional nested EightDiagramEquipInfo and an
 * optional posId. Unlike in CPutOnOffEightDiagramEquipMsg2488, posId is optional here and defaults
 * to 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPutOnOffEightDiagramEquipResultMsg2489")]
  public class SPutOnOffEightDiagramEquipResultMsg2489 : global::ProtoBuf.IExtensible
  {
    private int _putType;
    private bool _result;
    /// <summary>
    /// _diagramEquip starts null and is omitted from the wire when null, so readers get null when
    /// the sender supplied no equipment.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip;
    /// <summary>
    /// _posId is a plain int, not int?, so it starts at 0. With DefaultValue(0), a posId of 0 is
    /// never written.
    /// </summary>
    private int _posId = default(int);
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int putType
    {
      get { return _putType; }
      set { _putType = value; }
    }
    /// <summary>
    /// result is required, so false is written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
