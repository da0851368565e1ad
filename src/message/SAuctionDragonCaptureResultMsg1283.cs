/*
 * Reports four required ints, captureId, currAllMoney, result and type, under tags 1 to 4, each
 * written on every serialization including zero. Here result is an int, not a bool as in several
 * sibling messages, so it is compared as a code rather than tested as true or false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAuctionDragonCaptureResultMsg1283")]
  public partial class SAuctionDragonCaptureResultMsg1283 : global::ProtoBuf.IExtensible
  {
    public SAuctionDragonCaptureResultMsg1283() {}
    
    private int _captureId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureId
    {
      get { return _captureId; }
      set { _captureId = value; }
    }
    /// <summary>
    /// The int range caps currAllMoney at 2,147,483,647. Larger amounts would need a wider type and
    /// a matching contract change on both sides.
    /// </summary>
    private int _currAllMoney;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currAllMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currAllMoney
    {
      get { return _currAllMoney; }
      set { _currAllMoney = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _type;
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
