/*
 * Pairs a posId number with an optional EightDiagramEquipInfo.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EightDiagramPosInfo")]
  public partial class EightDiagramPosInfo : global::ProtoBuf.IExtensible
  {
    public EightDiagramPosInfo() {}
    
    /// <summary>
    /// This is optional and null by default. When it is null, nothing is written for tag 1 and
    /// readers get null back.
    /// </summary>
    private EightDiagramEquipInfo _diagramEquip = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"diagramEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EightDiagramEquipInfo diagramEquip
    {
      get { return _diagramEquip; }
      set { _diagramEquip = value; }
    }
    /// <summary>
    /// Because it is required, posId is written even when it is 0.
    /// </summary>
    private int _posId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
