/*
 * Protobuf-net contract carrying a required integer handle and a required roleId at tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CHandleMarryApply1620")]
  public partial class CHandleMarryApply1620 : global::ProtoBuf.IExtensible
  {
    public CHandleMarryApply1620() {}
    
    /// <summary>
    /// There is no range check on handle; whatever int is set is sent as a varint, 08 followed by
    /// the value.
    /// </summary>
    private int _handle;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"handle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int handle
    {
      get { return _handle; }
      set { _handle = value; }
    }
    /// <summary>
    /// Tag 2 is the wire identity: renaming the property leaves the encoding unchanged, but
    /// renumbering it breaks peers.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
