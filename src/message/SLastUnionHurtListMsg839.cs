/*
 * Carries two required integers and a repeated list of UnionBossHurtList messages as fields 1 to
 * 3. The integers are always written. The list is created with the object, filled by appending
 * during decoding, and never replaced.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLastUnionHurtListMsg839")]
  public partial class SLastUnionHurtListMsg839 : global::ProtoBuf.IExtensible
  {
    public SLastUnionHurtListMsg839() {}
    
    private int _bossId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    /// <summary>
    /// Encoded as a plain varint, so a value such as 3600 needs two bytes.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    /// <summary>
    /// Each entry is length-prefixed under tag 3; an empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBossHurtList> _unionBossHurtList = new global::System.Collections.Generic.List<UnionBossHurtList>();
    [global::ProtoBuf.ProtoMember(3, Name=@"unionBossHurtList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBossHurtList> unionBossHurtList
    {
      get { return _unionBossHurtList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
