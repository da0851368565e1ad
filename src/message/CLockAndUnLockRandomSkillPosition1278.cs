/*
 * A protobuf-net contract with three fields: an optional string petId and two required ints,
 * positionIndex and type. Only petId can be left out of the stream.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CLockAndUnLockRandomSkillPosition1278")]
  public partial class CLockAndUnLockRandomSkillPosition1278 : global::ProtoBuf.IExtensible
  {
    public CLockAndUnLockRandomSkillPosition1278() {}
    
    /// <summary>
    /// The default is "", so an empty petId is not written. A reader that finds no field 1 keeps
    /// this initializer, so an absent field and "" read back the same.
    /// </summary>
    private string _petId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _positionIndex;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"positionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int positionIndex
    {
      get { return _positionIndex; }
      set { _positionIndex = value; }
    }
    /// <summary>
    /// No set of type values is defined here. Any int, including 0, is written because the field is
    /// required.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
