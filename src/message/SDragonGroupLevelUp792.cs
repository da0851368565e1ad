/*
 * Protobuf-net contract holding one required int, newlevel, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupLevelUp792")]
  public partial class SDragonGroupLevelUp792 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupLevelUp792() {}
    
    /// <summary>
    /// Written even when 0. A newlevel of 300 needs two varint bytes, 172 and 2, after key byte 8.
    /// </summary>
    private int _newlevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newlevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newlevel
    {
      get { return _newlevel; }
      set { _newlevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
