/*
 * Defines a protobuf-net contract with two required ints, skillId and result, both varint-encoded
 * and written even when 0. The ProtoBuf serializer keys them by tags 1 and 2 and keeps unknown
 * tags in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseSkillResultMsg30")]
  public class SUseSkillResultMsg30 : global::ProtoBuf.IExtensible
  {
    public SUseSkillResultMsg30() {}
    
    private int _skillId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"skillId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int skillId
    {
      get { return _skillId; }
      set { _skillId = value; }
    }
    private int _result;
    /// <summary>
    /// Under TwosComplement, a negative result is written as a ten-byte varint, while small
    /// non-negative values take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
