/*
 * Carries an integer, an optional string and another integer as protobuf fields 1 to 3. The
 * integers are required, and the string is sent only when it is not empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLockAndUnLockRandomSkillPositionResult1279")]
  public partial class SLockAndUnLockRandomSkillPositionResult1279 : global::ProtoBuf.IExtensible
  {
    public SLockAndUnLockRandomSkillPositionResult1279() {}
    
    /// <summary>
    /// Tag 1, written as a varint even when 0.
    /// </summary>
    private int _loocpositionIndex;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"loocpositionIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int loocpositionIndex
    {
      get { return _loocpositionIndex; }
      set { _loocpositionIndex = value; }
    }
    /// <summary>
    /// A string, not an integer, so the value travels as length-prefixed UTF-8; an empty value
    /// matches the default and is omitted.
    /// </summary>
    private string _petId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    /// <summary>
    /// Tag 3 follows the string on the wire because protobuf-net writes fields in tag order.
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
