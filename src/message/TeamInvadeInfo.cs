/*
 * Holds three required ints at tags 1 to 3, making up the record that TeamTargetInfo nests at its
 * tag 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamInvadeInfo")]
  public partial class TeamInvadeInfo : global::ProtoBuf.IExtensible
  {
    public TeamInvadeInfo() {}
    
    private int _instanceModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceModelId
    {
      get { return _instanceModelId; }
      set { _instanceModelId = value; }
    }
    /// <summary>
    /// Only tag 2 goes on the wire, not the name. Keeping tag numbers fixed is what lets builds
    /// that differ in field names still read each other's bytes.
    /// </summary>
    private int _invadeType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"invadeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int invadeType
    {
      get { return _invadeType; }
      set { _invadeType = value; }
    }
    /// <summary>
    /// Required, so a zero state is still written, and a reader cannot use the field's absence to
    /// mean unset.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
