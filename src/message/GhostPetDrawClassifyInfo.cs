/*
 * Carries four required integers, canFreeNum, difNumMustPurperPet, nextFreeCountTime and tyep, as
 * a protobuf-net message on tags 1 to 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GhostPetDrawClassifyInfo")]
  public partial class GhostPetDrawClassifyInfo : global::ProtoBuf.IExtensible
  {
    public GhostPetDrawClassifyInfo() {}
    
    private int _canFreeNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canFreeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int canFreeNum
    {
      get { return _canFreeNum; }
      set { _canFreeNum = value; }
    }
    private int _difNumMustPurperPet;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"difNumMustPurperPet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int difNumMustPurperPet
    {
      get { return _difNumMustPurperPet; }
      set { _difNumMustPurperPet = value; }
    }
    private int _nextFreeCountTime;
    /// <summary>
    /// nextFreeCountTime is a 32-bit signed int, so it cannot hold values above 2147483647, and
    /// negative values take ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextFreeCountTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nextFreeCountTime
    {
      get { return _nextFreeCountTime; }
      set { _nextFreeCountTime = value; }
    }
    private int _tyep;
    /// <summary>
    /// The wire name and the property both use the spelling tyep. Only tag 4 matters when decoding,
    /// but any code or schema that looks the field up by name must use this spelling.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"tyep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tyep
    {
      get { return _tyep; }
      set { _tyep = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
