/*
 * Describes a protobuf-net message with twelve fields: eight required integers, three optional
 * strings and one repeated list of openBoxItem entries. The serializer handles each field by its
 * number, so the order of properties in the class does not affect the bytes. Every integer is
 * written on every serialization. Each string is skipped while it still equals its empty default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DirectSellInfo")]
  public partial class DirectSellInfo : global::ProtoBuf.IExtensible
  {
    public DirectSellInfo() {}
    
    /// <summary>
    /// currBuyTime and maxBuyTime are independent fields, and nothing in this class keeps one at or
    /// below the other.
    /// </summary>
    private int _currBuyTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currBuyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currBuyTime
    {
      get { return _currBuyTime; }
      set { _currBuyTime = value; }
    }
    /// <summary>
    /// A 32-bit int written as a varint, so a negative value would take ten bytes and values past
    /// the int range cannot be held.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Carried as an int rather than a bool, so any integer passes through; the serializer attaches
    /// no meaning to the value.
    /// </summary>
    private int _isTimeLimit;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isTimeLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isTimeLimit
    {
      get { return _isTimeLimit; }
      set { _isTimeLimit = value; }
    }
    /// <summary>
    /// Get-only and readonly. Incoming field 5 entries are appended one openBoxItem each, in wire
    /// order, and merging into a used instance adds to the existing entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<openBoxItem> _itemList = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(5, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> itemList
    {
      get { return _itemList; }
    }
  
    private int _maxBuyTime;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"maxBuyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxBuyTime
    {
      get { return _maxBuyTime; }
      set { _maxBuyTime = value; }
    }
    private string _name = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _pic;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"pic", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pic
    {
      get { return _pic; }
      set { _pic = value; }
    }
    /// <summary>
    /// Held as a string, not a number, so the serializer passes it through as text without parsing
    /// or rounding.
    /// </summary>
    private string _price = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string price
    {
      get { return _price; }
      set { _price = value; }
    }
    private int _refreshType;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"refreshType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int refreshType
    {
      get { return _refreshType; }
      set { _refreshType = value; }
    }
    private int _sort;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    /// <summary>
    /// Field 12, the highest number here. Its tag still fits in one byte, because tags stay
    /// single-byte up to field 15.
    /// </summary>
    private string _tag = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }
    /// <summary>
    /// Stores fields with numbers outside 1 to 12 so they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
