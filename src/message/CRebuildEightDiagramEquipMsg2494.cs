/*
 * Carries a required int, diagramId, as field 1, an optional string, equipId, as field 2, and a
 * repeated int list, lockPropId, as field 3. Unknown fields are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRebuildEightDiagramEquipMsg2494")]
  public partial class CRebuildEightDiagramEquipMsg2494 : global::ProtoBuf.IExtensible
  {
    public CRebuildEightDiagramEquipMsg2494() {}
    
    private int _diagramId;
    /// <summary>
    /// IsRequired is true, so diagramId is written even when it is 0, as a plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"diagramId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diagramId
    {
      get { return _diagramId; }
      set { _diagramId = value; }
    }
    private string _equipId = "";
    /// <summary>
    /// This field is optional with a default of "", so protobuf-net skips equipId when it is empty.
    /// Reading a message without field 2 leaves it as "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _lockPropId = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The list is created once and exposed only through a getter, so protobuf-net fills it by
    /// adding items to it. Packed is not set, so each element is written as its own field 3 entry.
    /// An empty list writes nothing.
    /// </summary>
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
