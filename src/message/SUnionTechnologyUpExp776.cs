namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionTechnologyUpExp776")]
  public partial class SUnionTechnologyUpExp776 : global::ProtoBuf.IExtensible
  {
    public SUnionTechnologyUpExp776() {}
    
    private int _count;
    /// <summary>
    /// These ints use varint encoding, so a value of 127 fits in one byte while 128 needs two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private int _dragonCount;
    /// <summary>
    /// Like count, this is required and sent even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dragonCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dragonCount
    {
      get { return _dragonCount; }
      set { _dragonCount = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _type;
    /// <summary>
    /// Kept as a raw int. This class maps no type codes, so the value's meaning is up to the code
    /// that reads it.
    /// </summary>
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
