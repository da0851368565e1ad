/*
 * Holds an integer floorId, a string markName and an integer floorColorId, which protobuf-net
 * writes and reads under tags 1, 2 and 3. All three members are marked required, so each is
 * written even when it is 0 or an empty string. Fields with tags this type does not declare are
 * kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEditUnionFloorIconMsg1302")]
  public partial class CEditUnionFloorIconMsg1302 : global::ProtoBuf.IExtensible {
    public CEditUnionFloorIconMsg1302() {}
    
    private int _floorId;
    /// <summary>
    /// The tag number, not the name, identifies the field on the wire. For example, floorId 300
    /// goes out as key byte 0x08 followed by the varint bytes 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"floorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int floorId {
      get { return _floorId; }
      set { _floorId = value; }
    }
    private string _markName;
    /// <summary>
    /// markName is written as a length-prefixed UTF-8 string under key 0x12.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"markName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string markName {
      get { return _markName; }
      set { _markName = value; }
    }
    private int _floorColorId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"floorColorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int floorColorId {
      get { return _floorColorId; }
      set { _floorColorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
