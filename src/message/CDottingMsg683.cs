/*
 * Wraps one required integer identifier in a protobuf-net message with the standard extension
 * slot.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDottingMsg683")]
  public partial class CDottingMsg683 : global::ProtoBuf.IExtensible
  {
    public CDottingMsg683() {}
    
    private int _dottingId;
    /// <summary>
    /// A varint under tag 1, so larger ids make the encoding longer. For example, 20000 takes three
    /// bytes after the header: 0xA0 0x9C 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dottingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dottingId
    {
      get { return _dottingId; }
      set { _dottingId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
