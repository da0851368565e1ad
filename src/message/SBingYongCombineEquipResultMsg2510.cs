/*
 * Carries four required scalar fields, three integers and a boolean, as a protobuf-net contract.
 * All four are marked required, so each is written on every serialization, even at zero or false,
 * and the integers use varint encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBingYongCombineEquipResultMsg2510")]
  public partial class SBingYongCombineEquipResultMsg2510 : global::ProtoBuf.IExtensible
  {
    public SBingYongCombineEquipResultMsg2510() {}
    
    private int _costGroupCount;
    /// <summary>
    /// A varint costs one byte for 0 to 127 and two bytes up to 16383, so small counts stay
    /// compact, while a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"costGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int costGroupCount
    {
      get { return _costGroupCount; }
      set { _costGroupCount = value; }
    }
    private int _equipId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private bool _result;
    /// <summary>
    /// Tag 3 sits between the integers, because wire order follows tag number, not field type.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _succGroupCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"succGroupCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int succGroupCount
    {
      get { return _succGroupCount; }
      set { _succGroupCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
