/*
 * Pairs a technology id with its level as two required ints. Field order on the wire follows the
 * tags: level is tag 1 and the id is tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionTechnologyInfo")]
  public partial class UnionTechnologyInfo : global::ProtoBuf.IExtensible
  {
    public UnionTechnologyInfo() {}
    
    /// <summary>
    /// A level of 0 is written explicitly, so a receiver always gets a value rather than a missing
    /// field.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private int _technologyId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"technologyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int technologyId
    {
      get { return _technologyId; }
      set { _technologyId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
