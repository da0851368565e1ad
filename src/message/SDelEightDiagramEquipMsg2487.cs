/*
 * Names one equipment item by its string diagramEquipId together with a bagType. Both fields are
 * required and are written every time.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDelEightDiagramEquipMsg2487")]
  public class SDelEightDiagramEquipMsg2487 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// The id is a string, the same type as equipId in EightDiagramEquipInfo, not an int like the
    /// model ids there.
    /// </summary>
    private string _diagramEquipId;
    private int _bagType;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"diagramEquipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string diagramEquipId
    {
      get { return _diagramEquipId; }
      set { _diagramEquipId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
