/*
 * Protobuf-net contract with an optional string and three required integers, tags 1 to 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGiveAsPresentMsg1595")]
  public partial class CGiveAsPresentMsg1595 : global::ProtoBuf.IExtensible
  {
    public CGiveAsPresentMsg1595() {}
    
    /// <summary>
    /// Optional with DefaultValue(""), so an empty context is left off the wire, and a receiver
    /// reading a message without tag 1 keeps this initial empty string.
    /// </summary>
    private string _context = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string context
    {
      get { return _context; }
      set { _context = value; }
    }
    private int _giftModelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftModelId
    {
      get { return _giftModelId; }
      set { _giftModelId = value; }
    }
    /// <summary>
    /// num is a plain varint: 1 writes 18 01, while a negative count would take ten bytes because
    /// TwosComplement does not zigzag.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// Required, so a receiverId of 0 is still written rather than treated as absent.
    /// </summary>
    private int _receiverId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"receiverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int receiverId
    {
      get { return _receiverId; }
      set { _receiverId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
