/*
 * Serializes three required integers, functionId, moduleId and sysId, as protobuf fields 1 to 3
 * using varint encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTempletStrengthenOrGradeMsg2000")]
  public partial class CTempletStrengthenOrGradeMsg2000 : global::ProtoBuf.IExtensible
  {
    public CTempletStrengthenOrGradeMsg2000() {}
    
    /// <summary>
    /// Each of the three fields is written even when 0; functionId = 1, moduleId = 2, sysId = 3
    /// yields six bytes, 0x08 0x01 0x10 0x02 0x18 0x03.
    /// </summary>
    private int _functionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    private int _moduleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    private int _sysId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// Extension storage that protobuf-net fills with any fields it does not recognize.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
