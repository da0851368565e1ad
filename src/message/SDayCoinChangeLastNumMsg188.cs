/*
 * Defines a protobuf-net contract with three required ints: goldChangeSilverLastNum,
 * jadeChangeGlodDayLastNum and jadeChangeSilverDayLastNum under tags 1 to 3. Every one is always
 * written, so a count of 0 still reaches the receiver.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDayCoinChangeLastNumMsg188")]
  public partial class SDayCoinChangeLastNumMsg188 : global::ProtoBuf.IExtensible
  {
    public SDayCoinChangeLastNumMsg188() {}
    
    private int _goldChangeSilverLastNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goldChangeSilverLastNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int goldChangeSilverLastNum
    {
      get { return _goldChangeSilverLastNum; }
      set { _goldChangeSilverLastNum = value; }
    }
    private int _jadeChangeGlodDayLastNum;
    /// <summary>
    /// Encoded under key 0x10 as a varint: 5 becomes 0x10 0x05, and 128 needs two value bytes, 0x80
    /// 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"jadeChangeGlodDayLastNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jadeChangeGlodDayLastNum
    {
      get { return _jadeChangeGlodDayLastNum; }
      set { _jadeChangeGlodDayLastNum = value; }
    }
    private int _jadeChangeSilverDayLastNum;
    /// <summary>
    /// Key 0x18; values up to 127 fit in one varint byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"jadeChangeSilverDayLastNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int jadeChangeSilverDayLastNum
    {
      get { return _jadeChangeSilverDayLastNum; }
      set { _jadeChangeSilverDayLastNum = value; }
    }
    /// <summary>
    /// The explicit IExtensible method passes this field by ref, so the helper allocates a store
    /// only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
