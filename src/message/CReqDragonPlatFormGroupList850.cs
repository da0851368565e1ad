/*
 * Bundles three required ints, clentHadNum, listType and reqType at tags 1 to 3, and an optional
 * string, searchName at tag 4, into the protobuf-net contract CReqDragonPlatFormGroupList850. The
 * ints are always written, while searchName appears only when it is not empty. Unknown fields are
 * retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqDragonPlatFormGroupList850")]
  public partial class CReqDragonPlatFormGroupList850 : global::ProtoBuf.IExtensible
  {
    public CReqDragonPlatFormGroupList850() {}
    
    private int _clentHadNum;
    /// <summary>
    /// Written even when 0 because IsRequired is true, so a zero clentHadNum is sent explicitly and
    /// not inferred from a missing field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"clentHadNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int clentHadNum
    {
      get { return _clentHadNum; }
      set { _clentHadNum = value; }
    }
    private int _listType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int listType
    {
      get { return _listType; }
      set { _listType = value; }
    }
    private int _reqType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reqType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reqType
    {
      get { return _reqType; }
      set { _reqType = value; }
    }
    private string _searchName = "";
    /// <summary>
    /// An empty searchName is skipped on write and restored as "" on read, so an empty search and a
    /// missing one look the same to a receiver.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"searchName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string searchName
    {
      get { return _searchName; }
      set { _searchName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
