/*
 * Carries five required members: ints equipLv, equipPos and index as fields 1 to 3, and bools
 * isCanExchange and isSelf as fields 4 and 5. Unknown fields are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPullUnionExchangeGoods2205")]
  public partial class CPullUnionExchangeGoods2205 : global::ProtoBuf.IExtensible
  {
    public CPullUnionExchangeGoods2205() {}
    
    private int _equipLv;
    /// <summary>
    /// Every member is required, so each is written even at its default of 0 or false. The ints are
    /// plain varints, 10 bytes each if negative.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipLv
    {
      get { return _equipLv; }
      set { _equipLv = value; }
    }
    private int _equipPos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipPos
    {
      get { return _equipPos; }
      set { _equipPos = value; }
    }
    private int _index;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private bool _isCanExchange;
    /// <summary>
    /// With DataFormat.Default a bool is written as a one-byte varint, 0 or 1, under its tag.
    /// Because it is required, false is still sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isCanExchange", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isCanExchange
    {
      get { return _isCanExchange; }
      set { _isCanExchange = value; }
    }
    private bool _isSelf;
    /// <summary>
    /// Like isCanExchange, isSelf is always written, so a reader gets an explicit false rather than
    /// a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isSelf", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSelf
    {
      get { return _isSelf; }
      set { _isSelf = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
