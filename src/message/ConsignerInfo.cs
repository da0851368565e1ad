/*
 * Describes a protobuf-net message with a required boolean between two required integers, each
 * serialized under its field number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ConsignerInfo")]
  public partial class ConsignerInfo : global::ProtoBuf.IExtensible
  {
    public ConsignerInfo() {}
    
    /// <summary>
    /// Only the field number 1 identifies this value on the wire. The property spelling matters
    /// only to C# callers and to the Name given in the attribute.
    /// </summary>
    private int _frientPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"frientPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int frientPoint
    {
      get { return _frientPoint; }
      set { _frientPoint = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default goes on the wire as a varint of 0 or 1. Because the field is
    /// required, false is still written.
    /// </summary>
    private bool _isInContacts;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isInContacts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isInContacts
    {
      get { return _isInContacts; }
      set { _isInContacts = value; }
    }
    private int _npcId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"npcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int npcId
    {
      get { return _npcId; }
      set { _npcId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
