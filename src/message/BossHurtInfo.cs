/*
 * Protobuf-net contract with fields at tags 1 to 5 in declaration order: a required 64-bit
 * hurtValue, required int32 id and isValid, an optional string name, and a required int32 rank.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BossHurtInfo")]
  public partial class BossHurtInfo : global::ProtoBuf.IExtensible
  {
    public BossHurtInfo() {}
    
    /// <summary>
    /// hurtValue uses a 64-bit long, so values beyond the int32 range encode without loss, while
    /// small positive values still take few bytes as varints.
    /// </summary>
    private long _hurtValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hurtValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hurtValue
    {
      get { return _hurtValue; }
      set { _hurtValue = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// isValid is an int, not a bool, so any int32 value round-trips; this class attaches no
    /// meaning to particular values.
    /// </summary>
    private int _isValid;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isValid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isValid
    {
      get { return _isValid; }
      set { _isValid = value; }
    }
    /// <summary>
    /// Omitted on the wire while it equals its declared default.
    /// </summary>
    private string _name = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
