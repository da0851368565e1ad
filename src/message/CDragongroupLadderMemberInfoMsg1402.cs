/*
 * A single-field protobuf-net request holding a required integer under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDragongroupLadderMemberInfoMsg1402")]
  public partial class CDragongroupLadderMemberInfoMsg1402 : global::ProtoBuf.IExtensible
  {
    public CDragongroupLadderMemberInfoMsg1402() {}
    
    private int _statueLine;
    /// <summary>
    /// This is always written because it is required. A statueLine of 0 encodes as 0x08 0x00 and a
    /// value of 1 as 0x08 0x01, so both take two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"statueLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int statueLine
    {
      get { return _statueLine; }
      set { _statueLine = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
