/*
 * Carries one boss state as a protobuf message: required int bossId and maxBoold, a required float
 * residueBoold, and a required int residueTime. protobuf-net encodes the ints as varints and the
 * float as a four-byte fixed field, so all four fields are written even when they are zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionBossInfo")]
  public partial class UnionBossInfo : global::ProtoBuf.IExtensible
  {
    public UnionBossInfo() {}
    
    private int _bossId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    private int _maxBoold;
    /// <summary>
    /// maxBoold is an int while residueBoold is a float, so code that compares or divides them
    /// mixes types and needs an explicit conversion.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxBoold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxBoold
    {
      get { return _maxBoold; }
      set { _maxBoold = value; }
    }
    private float _residueBoold;
    /// <summary>
    /// FixedSize for a float means a 32-bit fixed value on the wire, always four bytes, whatever
    /// the number.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"residueBoold", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float residueBoold
    {
      get { return _residueBoold; }
      set { _residueBoold = value; }
    }
    private int _residueTime;
    /// <summary>
    /// residueTime is an int, and its unit is not stated in this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"residueTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int residueTime
    {
      get { return _residueTime; }
      set { _residueTime = value; }
    }
    /// <summary>
    /// Stores unknown tags so they are written back unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
