/*
 * Protobuf-net contract with one required int, parkourActivityId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartParkourInstanceMsg20107")]
  public partial class CStartParkourInstanceMsg20107 : global::ProtoBuf.IExtensible
  {
    public CStartParkourInstanceMsg20107() {}
    
    private int _parkourActivityId;
    /// <summary>
    /// The id is written as a plain varint even when it is zero, so an unset id still arrives as 0.
    /// Ids from 128 to 16383 take two bytes after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"parkourActivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parkourActivityId
    {
      get { return _parkourActivityId; }
      set { _parkourActivityId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
