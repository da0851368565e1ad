/*
 * Returns a required int boxid and a required int result, with a repeated IntIntKeyVal list
 * between them at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBSelectBoxResultMsg2258")]
  public partial class SBSelectBoxResultMsg2258 : global::ProtoBuf.IExtensible
  {
    public SBSelectBoxResultMsg2258() {}
    
    /// <summary>
    /// Tag 1; a negative value costs ten bytes as a varint.
    /// </summary>
    private int _boxid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boxid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxid
    {
      get { return _boxid; }
      set { _boxid = value; }
    }
    /// <summary>
    /// Kept as a list rather than a map, so duplicate keys and their order pass through unchanged.
    /// It is never null, an empty list sends nothing, and decoding appends.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _items = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(2, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> items
    {
      get { return _items; }
    }
  
    /// <summary>
    /// An int code, written even when zero.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
