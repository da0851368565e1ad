/*
 * Message with three required fields: an int id at tag 1, a float ratio at tag 2 and an int type
 * at tag 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialOneOrganUpdateMsg1159")]
  public partial class STrialOneOrganUpdateMsg1159 : global::ProtoBuf.IExtensible
  {
    public STrialOneOrganUpdateMsg1159() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private float _ratio;
    /// <summary>
    /// A FixedSize float always costs four bytes; this class enforces no range on the value, such
    /// as 0 to 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float ratio
    {
      get { return _ratio; }
      set { _ratio = value; }
    }
    private int _type;
    /// <summary>
    /// The wire order comes from the tag numbers, so this field travels as tag 3 whatever its
    /// position in the class.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
