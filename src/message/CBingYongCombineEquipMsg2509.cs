/*
 * Contract with three required ints, costGroupCount, equipId and luckItemNum, on tags 1 to 3, each
 * written as a plain varint even when 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBingYongCombineEquipMsg2509")]
  public partial class CBingYongCombineEquipMsg2509 : global::ProtoBuf.IExtensible
  {
    public CBingYongCombineEquipMsg2509() {}
    
    private int _costGroupCount;
    /// <summary>
    /// costGroupCount 2 encodes as 08 02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"costGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int costGroupCount
    {
      get { return _costGroupCount; }
      set { _costGroupCount = value; }
    }
    private int _equipId;
    /// <summary>
    /// equipId 1000 encodes as 10 E8 07; only the tag number, not the name, identifies it on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _luckItemNum;
    /// <summary>
    /// Sent even when 0, so with the values above the full message is 08 02 10 E8 07 18 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"luckItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int luckItemNum
    {
      get { return _luckItemNum; }
      set { _luckItemNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
