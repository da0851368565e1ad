/*
 * Carries eight fields under tags 1 to 8: the required varint ints beSecretLoveNum, charm,
 * mateCharm, mateId, mount and type, a required long contactTime, and an optional Avatar message
 * mateAvatar. Only mateAvatar can be left out of the encoding, and it stays null when absent. The
 * class has no behavior of its own beyond the contract and the extension storage.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspMarryMainMsg1619")]
  public partial class SRspMarryMainMsg1619 : global::ProtoBuf.IExtensible
  {
    public SRspMarryMainMsg1619() {}
    
    private int _beSecretLoveNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beSecretLoveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beSecretLoveNum
    {
      get { return _beSecretLoveNum; }
      set { _beSecretLoveNum = value; }
    }
    private int _charm;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"charm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int charm
    {
      get { return _charm; }
      set { _charm = value; }
    }
    /// <summary>
    /// This is a 64-bit varint: after key 0x18, a value up to 127 takes one byte, and larger values
    /// grow by one byte per 7 bits, up to ten bytes.
    /// </summary>
    private long _contactTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"contactTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long contactTime
    {
      get { return _contactTime; }
      set { _contactTime = value; }
    }
    /// <summary>
    /// Optional and null by default; unlike the required ints around it, a null value is simply
    /// left out of the output.
    /// </summary>
    private Avatar _mateAvatar = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mateAvatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Avatar mateAvatar
    {
      get { return _mateAvatar; }
      set { _mateAvatar = value; }
    }
    private int _mateCharm;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"mateCharm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mateCharm
    {
      get { return _mateCharm; }
      set { _mateCharm = value; }
    }
    private int _mateId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mateId
    {
      get { return _mateId; }
      set { _mateId = value; }
    }
    private int _mount;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"mount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mount
    {
      get { return _mount; }
      set { _mount = value; }
    }
    /// <summary>
    /// Tag 8 uses key byte 0x40.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
