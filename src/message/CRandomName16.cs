/*
 * Carries two required ints, language as protobuf field 1 and sex as field 2, and keeps unknown
 * fields in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRandomName16")]
  public partial class CRandomName16 : global::ProtoBuf.IExtensible
  {
    public CRandomName16() {}
    
    private int _language;
    /// <summary>
    /// Because it is required, language is written even when it is 0. It is a plain varint, so a
    /// negative value takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int language
    {
      get { return _language; }
      set { _language = value; }
    }
    private int _sex;
    /// <summary>
    /// Like language, sex is required and always written. Its tag, 2, not its place in the class,
    /// is what identifies it on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
