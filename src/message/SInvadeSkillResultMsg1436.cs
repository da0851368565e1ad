/*
 * Carries a required integer and a required boolean as protobuf fields 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInvadeSkillResultMsg1436")]
  public partial class SInvadeSkillResultMsg1436 : global::ProtoBuf.IExtensible
  {
    public SInvadeSkillResultMsg1436() {}
    
    /// <summary>
    /// Encoded as a standard varint; 0 still appears on the wire because the field is required.
    /// </summary>
    private int _currTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currTime
    {
      get { return _currTime; }
      set { _currTime = value; }
    }
    /// <summary>
    /// Tag 2 carries the bool as a varint of 0 or 1.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
