/*
 * Gathers two lists of PresentRecord entries, a list of IntIntKeyVal entries and a required roleId
 * for protobuf-net; the lists sit at tags 1 to 3 and the integer at tag 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResGiftDetailMsg1594")]
  public partial class SResGiftDetailMsg1594 : global::ProtoBuf.IExtensible
  {
    public SResGiftDetailMsg1594() {}
    
    /// <summary>
    /// bigRecords and records share the element type PresentRecord and differ only by tag, 1 versus
    /// 3, so their tag numbers are what keep the two collections apart on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PresentRecord> _bigRecords = new global::System.Collections.Generic.List<PresentRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"bigRecords", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PresentRecord> bigRecords
    {
      get { return _bigRecords; }
    }
  
    /// <summary>
    /// Like the other lists, it is readonly and filled by appending during reads; an empty list
    /// writes nothing and reads back empty, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _giftNums = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(2, Name=@"giftNums", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> giftNums
    {
      get { return _giftNums; }
    }
  
    private readonly global::System.Collections.Generic.List<PresentRecord> _records = new global::System.Collections.Generic.List<PresentRecord>();
    [global::ProtoBuf.ProtoMember(3, Name=@"records", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PresentRecord> records
    {
      get { return _records; }
    }
  
    private int _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
