/*
 * Describes one record as three required fields: a string name (tag 1) and the integers
 * sponsorType and addGold (tags 2 and 3). All three are written even when empty or 0.
 * SSendUnionSponsorRecordMsg1301 carries a list of these.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionSponsorRecordInfo")]
  public partial class UnionSponsorRecordInfo : global::ProtoBuf.IExtensible {
    public UnionSponsorRecordInfo() {}
    
    private string _name;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private int _sponsorType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sponsorType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sponsorType {
      get { return _sponsorType; }
      set { _sponsorType = value; }
    }
    /// <summary>
    /// addGold is a signed int with varint encoding. A value of 100 encodes as key 0x18 then 0x64,
    /// while any negative value costs ten bytes.
    /// </summary>
    private int _addGold;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"addGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int addGold {
      get { return _addGold; }
      set { _addGold = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
