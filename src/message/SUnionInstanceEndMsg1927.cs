namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionInstanceEndMsg1927")]
  public partial class SUnionInstanceEndMsg1927 : global::ProtoBuf.IExtensible
  {
    public SUnionInstanceEndMsg1927() {}
    
    private long _hurt;
    /// <summary>
    /// Encoded as a 64-bit varint, so a value of 1000000 takes three bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hurt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long hurt
    {
      get { return _hurt; }
      set { _hurt = value; }
    }
    private float _hurtPersent;
    /// <summary>
    /// Both floats use fixed four-byte encoding and are stored as set, with no check or scaling in
    /// this class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hurtPersent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float hurtPersent
    {
      get { return _hurtPersent; }
      set { _hurtPersent = value; }
    }
    private float _remainPersent;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainPersent", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float remainPersent
    {
      get { return _remainPersent; }
      set { _remainPersent = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
