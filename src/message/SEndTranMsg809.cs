/*
 * Holds two required ints and a required bool as a flat protobuf-net message, with no nested types
 * or lists.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEndTranMsg809")]
  public partial class SEndTranMsg809 : global::ProtoBuf.IExtensible
  {
    public SEndTranMsg809() {}
    
    /// <summary>
    /// TwosComplement encodes the value as a plain varint. Zero takes one byte after the key, while
    /// any negative value such as -1 takes ten.
    /// </summary>
    private int _addFover;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"addFover", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addFover
    {
      get { return _addFover; }
      set { _addFover = value; }
    }
    private bool _isFriend;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isFriend", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFriend
    {
      get { return _isFriend; }
      set { _isFriend = value; }
    }
    private int _otherRoleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"otherRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int otherRoleId
    {
      get { return _otherRoleId; }
      set { _otherRoleId = value; }
    }
    /// <summary>
    /// protobuf-net creates this lazily when createIfMissing is true, and uses it to keep fields
    /// that this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
