/*
 * Carries a required sponsorType (tag 1), always written, and an optional sponsorCost (tag 2),
 * omitted when 0. Unknown tags read from the wire are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSponsorUnionGoldMsg1298")]
  public partial class CSponsorUnionGoldMsg1298 : global::ProtoBuf.IExtensible {
    public CSponsorUnionGoldMsg1298() {}
    
    private int _sponsorType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sponsorType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sponsorType {
      get { return _sponsorType; }
      set { _sponsorType = value; }
    }
    /// <summary>
    /// For example, a sponsorCost of 0 adds no bytes, while a sponsorCost of 50 adds key 0x10 and
    /// byte 0x32. A reader cannot tell a sent 0 from an omitted field.
    /// </summary>
    private int _sponsorCost = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sponsorCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int sponsorCost {
      get { return _sponsorCost; }
      set { _sponsorCost = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
