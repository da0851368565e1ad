/*
 * Defines a protobuf-net contract with a required int currHealth under tag 1 and a required int
 * maxHealth under tag 2. The class does not check that currHealth stays within maxHealth.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDartCarHealthUpdateMsg1025")]
  public partial class SDartCarHealthUpdateMsg1025 : global::ProtoBuf.IExtensible
  {
    public SDartCarHealthUpdateMsg1025() {}
    
    private int _currHealth;
    /// <summary>
    /// Required, so a currHealth of 0 is still written, as 0x08 0x00; a negative value would take
    /// ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currHealth
    {
      get { return _currHealth; }
      set { _currHealth = value; }
    }
    private int _maxHealth;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"maxHealth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxHealth
    {
      get { return _maxHealth; }
      set { _maxHealth = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
