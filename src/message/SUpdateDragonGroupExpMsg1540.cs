/*
 * Declares a protobuf-net contract carrying two required ints, exp under tag 1 and level under tag
 * 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateDragonGroupExpMsg1540")]
  public partial class SUpdateDragonGroupExpMsg1540 : global::ProtoBuf.IExtensible
  {
    public SUpdateDragonGroupExpMsg1540() {}
    
    private int _exp;
    /// <summary>
    /// Both fields are required, so each is written even at zero; tags, not declaration order,
    /// decide how the fields are matched when read.
    /// </summary>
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
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
