/*
 * Contract with three required ints, type, currMoney and captureId, on tags 1 to 3; each is
 * written even at 0, so the smallest message is 08 00 10 00 18 00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAuctionDragonCaptureMsg1282")]
  public partial class CAuctionDragonCaptureMsg1282 : global::ProtoBuf.IExtensible
  {
    public CAuctionDragonCaptureMsg1282() {}
    
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _currMoney;
    /// <summary>
    /// Plain varint: currMoney 1000 encodes as 10 E8 07, while any negative amount takes ten bytes
    /// after its tag because int32 values are sign-extended.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currMoney
    {
      get { return _currMoney; }
      set { _currMoney = value; }
    }
    private int _captureId;
    /// <summary>
    /// captureId 150 encodes as 18 96 01; values up to 127 fit in a single byte after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId
    {
      get { return _captureId; }
      set { _captureId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
