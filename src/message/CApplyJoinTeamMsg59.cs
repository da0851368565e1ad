/*
 * Contract carrying a single required int, nTeamID, on tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CApplyJoinTeamMsg59")]
  public partial class CApplyJoinTeamMsg59 : global::ProtoBuf.IExtensible
  {
    public CApplyJoinTeamMsg59() {}
    
    private int _nTeamID;
    /// <summary>
    /// Only tag number 1 reaches the wire: the Name here and the property name can change without
    /// breaking peers, but renumbering cannot. nTeamID 5 encodes as 08 05, and 0 as 08 00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nTeamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTeamID
    {
      get { return _nTeamID; }
      set { _nTeamID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
