/*
 * Declares a protobuf-net contract combining two repeated lists, eggList of SmashEggInfo and
 * reward of ItemInfo, with two required ints, pointNum and type, under tags 1 to 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateEggInfoMsg20011")]
  public partial class SUpdateEggInfoMsg20011 : global::ProtoBuf.IExtensible
  {
    public SUpdateEggInfoMsg20011() {}
    
    /// <summary>
    /// The list is created once and exposed without a setter, so deserialization adds items into
    /// this same instance; an empty list writes nothing under tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SmashEggInfo> _eggList = new global::System.Collections.Generic.List<SmashEggInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"eggList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SmashEggInfo> eggList
    {
      get { return _eggList; }
    }
  
    private int _pointNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pointNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pointNum
    {
      get { return _pointNum; }
      set { _pointNum = value; }
    }
    /// <summary>
    /// Like eggList, each ItemInfo is written as its own tag 3 entry; merging a second message into
    /// an existing object appends to the items it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _reward = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> reward
    {
      get { return _reward; }
    }
  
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
