/*
 * Defines a protobuf-net contract with a required int countDownTime under tag 1, a repeated
 * ItemInfo list randomReward under tag 2 and a required int resultCode under tag 3. Only the list
 * can be absent from the encoding; both ints are always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCompleteSupportOrderResult1008")]
  public partial class SCompleteSupportOrderResult1008 : global::ProtoBuf.IExtensible
  {
    public SCompleteSupportOrderResult1008() {}
    
    private int _countDownTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDownTime
    {
      get { return _countDownTime; }
      set { _countDownTime = value; }
    }
    /// <summary>
    /// Get-only and readonly, so decoding adds entries to this list; with no items, tag 2 does not
    /// appear in the output at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _randomReward = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"randomReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> randomReward
    {
      get { return _randomReward; }
    }
  
    private int _resultCode;
    /// <summary>
    /// Required, so a resultCode of 0 is still sent as 0x18 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
