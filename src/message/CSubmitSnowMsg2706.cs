/*
 * Protobuf-net contract with two required ints, num at tag 1 and snowType at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSubmitSnowMsg2706")]
  public partial class CSubmitSnowMsg2706 : global::ProtoBuf.IExtensible
  {
    public CSubmitSnowMsg2706() {}
    
    private int _num;
    /// <summary>
    /// Both ints are written even when zero. A num of 20 and a snowType of 1 encode as one-byte
    /// varints, making four bytes in all with their tags.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _snowType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"snowType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int snowType
    {
      get { return _snowType; }
      set { _snowType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
