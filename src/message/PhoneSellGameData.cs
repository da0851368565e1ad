/*
 * Describes one entry as a protobuf-net message with eight fields: four required ints at tags 1,
 * 2, 3 and 5, and four optional strings at tags 4, 6, 7 and 8. The price fields are carried as
 * strings, so this class does no arithmetic or formatting on them. Strings equal to "" are left
 * out of the output and read back as "" from their initializers, while the ints are always
 * written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PhoneSellGameData")]
  public partial class PhoneSellGameData : global::ProtoBuf.IExtensible
  {
    public PhoneSellGameData() {}
    
    /// <summary>
    /// A required varint with the key 0x08; it is written even when it is 0.
    /// </summary>
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _rechargeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    /// <summary>
    /// Kept as a raw int; no enum or range check constrains it here.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// The empty string is the default and is not written, so "" and an absent tag 4 decode to the
    /// same value.
    /// </summary>
    private string _show = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"show", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string show
    {
      get { return _show; }
      set { _show = value; }
    }
    /// <summary>
    /// Encoded as key 0x28 ((5&lt;&lt;3)|0) followed by the varint; a negative value takes 10
    /// bytes.
    /// </summary>
    private int _phoneType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"phoneType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int phoneType
    {
      get { return _phoneType; }
      set { _phoneType = value; }
    }
    private string _originalPrice = "";
    /// <summary>
    /// This is text only: comparing originalPrice with actualPrice requires the caller to parse
    /// both, since nothing here does so.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"originalPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string originalPrice
    {
      get { return _originalPrice; }
      set { _originalPrice = value; }
    }
    private string _content = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private string _actualPrice = "";
    /// <summary>
    /// The key for tag 8 is (8&lt;&lt;3)|2 = 0x42, followed by a length and the UTF-8 bytes; the
    /// field is left out when it equals "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"actualPrice", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string actualPrice
    {
      get { return _actualPrice; }
      set { _actualPrice = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
