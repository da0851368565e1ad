/*
 * Packs four required fields at tags 1 to 4: two ints and two bools. Each is written even at its
 * default, so a receiver always gets explicit values for countDownTime, isInDragonGroup,
 * isTodayOpen and levelEnough.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDragonGroupState742")]
  public partial class SSendDragonGroupState742 : global::ProtoBuf.IExtensible
  {
    public SSendDragonGroupState742() {}
    
    /// <summary>
    /// Encoded as a varint; a negative value is still accepted and takes ten bytes.
    /// </summary>
    private int _countDownTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"countDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDownTime
    {
      get { return _countDownTime; }
      set { _countDownTime = value; }
    }
    private bool _isInDragonGroup;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isInDragonGroup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isInDragonGroup
    {
      get { return _isInDragonGroup; }
      set { _isInDragonGroup = value; }
    }
    private bool _isTodayOpen;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isTodayOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isTodayOpen
    {
      get { return _isTodayOpen; }
      set { _isTodayOpen = value; }
    }
    /// <summary>
    /// levelEnough is typed int rather than bool, so whatever integer the sender puts here is kept
    /// as is.
    /// </summary>
    private int _levelEnough;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"levelEnough", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int levelEnough
    {
      get { return _levelEnough; }
      set { _levelEnough = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
