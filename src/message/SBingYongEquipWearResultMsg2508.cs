/*
 * Holds two required integers followed by a required boolean at tags 1, 2 and 3 for protobuf-net,
 * and each is emitted on every write.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBingYongEquipWearResultMsg2508")]
  public partial class SBingYongEquipWearResultMsg2508 : global::ProtoBuf.IExtensible
  {
    public SBingYongEquipWearResultMsg2508() {}
    
    private int _equipId;
    /// <summary>
    /// Wire compatibility rests on tag numbers and encodings; changing this DataFormat from
    /// TwosComplement to ZigZag would make existing peers misread negative values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private bool _result;
    /// <summary>
    /// Because the field is required, a false result is still transmitted instead of being dropped
    /// as a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
