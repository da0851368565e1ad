/*
 * Carries four required fields at tags 1 to 4: three ints, exp, level and posId, and one bool,
 * result. Protobuf-net writes each of them even at its default value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDevourGem2018")]
  public partial class SDevourGem2018 : global::ProtoBuf.IExtensible
  {
    public SDevourGem2018() {}
    
    /// <summary>
    /// exp, level and posId are signed varints in plain two's complement, so values from 0 to 127
    /// take one byte after the key.
    /// </summary>
    private int _exp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _posId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default goes out as a varint 0 or 1. At tag 4, true encodes as key
    /// byte 32 followed by 1.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
