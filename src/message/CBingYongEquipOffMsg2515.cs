/*
 * Contract with three required ints, id, position and sort, on tags 1 to 3 in that wire order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBingYongEquipOffMsg2515")]
  public partial class CBingYongEquipOffMsg2515 : global::ProtoBuf.IExtensible
  {
    public CBingYongEquipOffMsg2515() {}
    
    private int _id;
    /// <summary>
    /// id 7 encodes as 08 07.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _position;
    /// <summary>
    /// Required, so position 0 is still sent as 10 00; a negative position would take ten bytes
    /// after its tag as a sign-extended varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int position
    {
      get { return _position; }
      set { _position = value; }
    }
    private int _sort;
    /// <summary>
    /// sort 200 encodes as 18 C8 01, so id 7, position 0 and sort 200 together give 08 07 10 00 18
    /// C8 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
