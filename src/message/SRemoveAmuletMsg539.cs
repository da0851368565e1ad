/*
 * Carries an optional nested AmuletInfo and a required bagType integer as a protobuf-net contract,
 * serialized by tag number rather than by property name.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveAmuletMsg539")]
  public partial class SRemoveAmuletMsg539 : global::ProtoBuf.IExtensible
  {
    public SRemoveAmuletMsg539() {}
    
    /// <summary>
    /// Starts null; with IsRequired false, a null value is left out of the stream and stays null
    /// after reading when tag 1 is absent.
    /// </summary>
    private AmuletInfo _amuletId = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"amuletId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AmuletInfo amuletId
    {
      get { return _amuletId; }
      set { _amuletId = value; }
    }
    private int _bagType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
