/*
 * Carries an organ model id and an optional union name as a protobuf-net contract; the name is
 * written only when it is not "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDemonTowerOccupyWarFlag1141")]
  public partial class BDemonTowerOccupyWarFlag1141 : global::ProtoBuf.IExtensible
  {
    public BDemonTowerOccupyWarFlag1141() {}
    
    private int _organModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int organModelId
    {
      get { return _organModelId; }
      set { _organModelId = value; }
    }
    private string _unionName = "";
    /// <summary>
    /// With a default of "", an empty union name is left off the wire, and a reader that finds no
    /// tag 2 keeps "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string unionName
    {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// Stores fields this contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
