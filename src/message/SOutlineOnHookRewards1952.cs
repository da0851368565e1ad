/*
 * Holds a repeated ItemInfo list outlineHookItem, two required integers outlineHookLastTime and
 * outlineHookTime, and a required boolean outlineRedPoint, as protobuf fields 1 to 4. The list has
 * no setter and starts empty, so protobuf-net adds decoded items to it. The scalars are always
 * written, so a zero or false reaches the reader explicitly.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOutlineOnHookRewards1952")]
  public partial class SOutlineOnHookRewards1952 : global::ProtoBuf.IExtensible
  {
    public SOutlineOnHookRewards1952() {}
    
    private readonly global::System.Collections.Generic.List<ItemInfo> _outlineHookItem = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"outlineHookItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> outlineHookItem
    {
      get { return _outlineHookItem; }
    }
  
    /// <summary>
    /// The two time fields differ only by the word Last and by their tags, 2 and 3, and only the
    /// tag decides which property a wire value lands in.
    /// </summary>
    private int _outlineHookLastTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"outlineHookLastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int outlineHookLastTime
    {
      get { return _outlineHookLastTime; }
      set { _outlineHookLastTime = value; }
    }
    private int _outlineHookTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"outlineHookTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int outlineHookTime
    {
      get { return _outlineHookTime; }
      set { _outlineHookTime = value; }
    }
    private bool _outlineRedPoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"outlineRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool outlineRedPoint
    {
      get { return _outlineRedPoint; }
      set { _outlineRedPoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
