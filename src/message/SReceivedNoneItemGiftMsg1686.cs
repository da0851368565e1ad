/*
 * Describes one received gift through giftId, giftNum, senderName and sex, as fields 1 to 4. The
 * three ints are required and always written. senderName is optional and is skipped when it equals
 * its empty default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceivedNoneItemGiftMsg1686")]
  public partial class SReceivedNoneItemGiftMsg1686 : global::ProtoBuf.IExtensible
  {
    public SReceivedNoneItemGiftMsg1686() {}
    
    /// <summary>
    /// TwosComplement varint, so values up to 127 fit in one byte.
    /// </summary>
    private int _giftId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    /// <summary>
    /// Required, so a count of 0 is still sent.
    /// </summary>
    private int _giftNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftNum
    {
      get { return _giftNum; }
      set { _giftNum = value; }
    }
    /// <summary>
    /// Defaults to an empty string instead of null, so readers get a string even when the sender
    /// left the field out.
    /// </summary>
    private string _senderName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"senderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string senderName
    {
      get { return _senderName; }
      set { _senderName = value; }
    }
    /// <summary>
    /// An int whose values this class does not define. It is written even at 0.
    /// </summary>
    private int _sex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
