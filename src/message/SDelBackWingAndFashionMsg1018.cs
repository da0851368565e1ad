/*
 * Holds two required ints, backId at tag 1 and type at tag 2, as a protobuf-net contract. Unknown
 * incoming fields are kept in extensionObject so they survive a round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDelBackWingAndFashionMsg1018")]
  public partial class SDelBackWingAndFashionMsg1018 : global::ProtoBuf.IExtensible
  {
    public SDelBackWingAndFashionMsg1018() {}
    
    private int _backId;
    /// <summary>
    /// IsRequired makes protobuf-net write the field even when it is 0. A backId of 5 becomes key
    /// byte 8 followed by 5.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"backId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int backId
    {
      get { return _backId; }
      set { _backId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
