/*
 * Pairs a repeated list of BingYongInfo entries in field 1 with a required int in field 2. The int
 * is always written, so 0 is sent explicitly rather than omitted.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseBingYongInfoMsg2502")]
  public partial class SResponseBingYongInfoMsg2502 : global::ProtoBuf.IExtensible
  {
    public SResponseBingYongInfoMsg2502() {}
    
    /// <summary>
    /// Each element is encoded as a length-delimited sub-message, and an empty list adds no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BingYongInfo> _allBingYong = new global::System.Collections.Generic.List<BingYongInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"allBingYong", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BingYongInfo> allBingYong
    {
      get { return _allBingYong; }
    }
  
    private int _expeditionId;
    /// <summary>
    /// Encoded as a plain varint, so a negative id takes ten bytes while small positive ids take
    /// one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"expeditionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expeditionId
    {
      get { return _expeditionId; }
      set { _expeditionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
