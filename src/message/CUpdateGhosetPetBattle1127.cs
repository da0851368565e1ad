/*
 * Declares a protobuf-net contract with a required integer operateType in field 1 and an optional
 * string petId in field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpdateGhosetPetBattle1127")]
  public partial class CUpdateGhosetPetBattle1127 : global::ProtoBuf.IExtensible
  {
    public CUpdateGhosetPetBattle1127() {}
    
    private int _operateType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"operateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operateType
    {
      get { return _operateType; }
      set { _operateType = value; }
    }
    /// <summary>
    /// Starts as an empty string so reads never see null when field 2 is absent; since the default
    /// is "", protobuf-net skips writing the field when petId is empty, and a null value is omitted
    /// too.
    /// </summary>
    private string _petId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
