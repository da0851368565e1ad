/*
 * Reports a newLevel and a nowLevelExp value keyed by a string petId, as a protobuf-net message
 * with three required fields on tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GhostPetExpChange")]
  public partial class GhostPetExpChange : global::ProtoBuf.IExtensible
  {
    public GhostPetExpChange() {}
    
    /// <summary>
    /// Unlike the petId fields initialised to "", this one has no initializer and starts null. Code
    /// reading a freshly constructed or partly decoded instance must allow for null.
    /// </summary>
    private string _petId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _newLevel;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"newLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLevel
    {
      get { return _newLevel; }
      set { _newLevel = value; }
    }
    private int _nowLevelExp;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nowLevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nowLevelExp
    {
      get { return _nowLevelExp; }
      set { _nowLevelExp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
