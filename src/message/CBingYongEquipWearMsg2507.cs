/*
 * Contract with two required ints, equipId on tag 1 and id on tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBingYongEquipWearMsg2507")]
  public partial class CBingYongEquipWearMsg2507 : global::ProtoBuf.IExtensible
  {
    public CBingYongEquipWearMsg2507() {}
    
    private int _equipId;
    /// <summary>
    /// equipId 300 encodes as 08 AC 02; a value of 0 is still written because the field is
    /// required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _id;
    /// <summary>
    /// Tag 2, so id 5 appends 10 05 after equipId.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
