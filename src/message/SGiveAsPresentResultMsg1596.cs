/*
 * Carries three required integers and a required boolean result at tags 1 to 4 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGiveAsPresentResultMsg1596")]
  public partial class SGiveAsPresentResultMsg1596 : global::ProtoBuf.IExtensible
  {
    public SGiveAsPresentResultMsg1596() {}
    
    /// <summary>
    /// The property name firendFavor is also its Name string; only the tag number 1 matters on the
    /// wire, so renaming the property keeps the encoding.
    /// </summary>
    private int _firendFavor;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"firendFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int firendFavor
    {
      get { return _firendFavor; }
      set { _firendFavor = value; }
    }
    /// <summary>
    /// Written as a varint even when 0; a negative value costs ten bytes.
    /// </summary>
    private int _glamour;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"glamour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glamour
    {
      get { return _glamour; }
      set { _glamour = value; }
    }
    private int _receiverId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"receiverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int receiverId
    {
      get { return _receiverId; }
      set { _receiverId = value; }
    }
    /// <summary>
    /// Encoded as 0 or 1 and always written, so false is sent explicitly.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Filled lazily with fields whose tags are not 1 to 4.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
