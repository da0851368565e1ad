/*
 * Defines a protobuf-net message with one required int, count, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMySelfPutInCount1944")]
  public partial class SMySelfPutInCount1944 : global::ProtoBuf.IExtensible
  {
    public SMySelfPutInCount1944() {}
    
    /// <summary>
    /// Sent even when 0. It is varint encoded, so a count of 200 takes two bytes.
    /// </summary>
    private int _count;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
