/*
 * Serializes buildId (field 1) and level (field 2) as required varint integers through
 * protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUnionBuildUpLevel780")]
  public partial class CUnionBuildUpLevel780 : global::ProtoBuf.IExtensible
  {
    public CUnionBuildUpLevel780() {}
    
    private int _buildId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"buildId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buildId
    {
      get { return _buildId; }
      set { _buildId = value; }
    }
    /// <summary>
    /// Written after buildId even when 0; buildId = 3, level = 0 gives 0x08 0x03 0x10 0x00.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Holds any unknown fields across a read and a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
