/*
 * Combines two repeated int lists, dropList and luckScoreList, an optional LuckDrawInfo and a
 * required int type under tags 1 to 4. The lists are fixed instances that the serializer fills in
 * place. luckDrawInfo stays null unless tag 2 arrives, while type is always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspLuckDrawMsg1542")]
  public partial class SRspLuckDrawMsg1542 : global::ProtoBuf.IExtensible
  {
    public SRspLuckDrawMsg1542() {}
    
    /// <summary>
    /// This is an unpacked repeated field, so three drops cost three key bytes plus their varints.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _dropList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dropList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> dropList
    {
      get { return _dropList; }
    }
  
    private LuckDrawInfo _luckDrawInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"luckDrawInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LuckDrawInfo luckDrawInfo
    {
      get { return _luckDrawInfo; }
      set { _luckDrawInfo = value; }
    }
    /// <summary>
    /// Nothing in this class links it to dropList by index, so the two lists may differ in length.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _luckScoreList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"luckScoreList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> luckScoreList
    {
      get { return _luckScoreList; }
    }
  
    /// <summary>
    /// Tag 4 gives key byte 0x20, and a type of 0 still encodes as 20 00.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
