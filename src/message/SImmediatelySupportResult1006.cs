/*
 * Holds two integers that protobuf-net reads from and writes to the wire as fields 1 and 2. Any
 * fields with other tags go into an extension object, so they survive a read-and-write round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SImmediatelySupportResult1006")]
  public partial class SImmediatelySupportResult1006 : global::ProtoBuf.IExtensible
  {
    public SImmediatelySupportResult1006() {}
    
    private int _itemIndex;
    /// <summary>
    /// IsRequired makes protobuf-net write this field even when it is 0. As a plain varint, -1
    /// takes ten bytes while 1 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemIndex
    {
      get { return _itemIndex; }
      set { _itemIndex = value; }
    }
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
