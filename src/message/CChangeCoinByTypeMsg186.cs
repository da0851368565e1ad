/*
 * Defines a protobuf-net message of two required ints, with changeType at tag 1 and changeNum at
 * tag 2, both always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeCoinByTypeMsg186")]
  public partial class CChangeCoinByTypeMsg186 : global::ProtoBuf.IExtensible
  {
    public CChangeCoinByTypeMsg186() {}
    
    private int _changeType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"changeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int changeType
    {
      get { return _changeType; }
      set { _changeType = value; }
    }
    /// <summary>
    /// As a TwosComplement varint, a changeNum of 1000 encodes as E8 07 after key byte 0x10, while
    /// a negative changeNum takes ten bytes.
    /// </summary>
    private int _changeNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"changeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int changeNum
    {
      get { return _changeNum; }
      set { _changeNum = value; }
    }
    /// <summary>
    /// Store for unrecognised fields, created only when GetExtensionObject asks with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
