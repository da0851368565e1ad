/*
 * Contract with three required ints, endIndex, startIndex and type, on tags 1 to 3. Protobuf-net
 * writes them by tag number, so endIndex comes first on the wire even though it is declared before
 * startIndex only by that number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBigBossMainUiInfoMsg1564")]
  public partial class CBigBossMainUiInfoMsg1564 : global::ProtoBuf.IExtensible
  {
    public CBigBossMainUiInfoMsg1564() {}
    
    private int _endIndex;
    /// <summary>
    /// Tag 1 belongs to endIndex, not startIndex; swapping the two numbers would make peers read
    /// each value into the other field. endIndex 9 encodes as 08 09.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endIndex
    {
      get { return _endIndex; }
      set { _endIndex = value; }
    }
    private int _startIndex;
    /// <summary>
    /// With startIndex 0, endIndex 9 and type 1 the whole message is 08 09 10 00 18 01; the zero is
    /// kept because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"startIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int startIndex
    {
      get { return _startIndex; }
      set { _startIndex = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
