/*
 * Describes a world view as eight repeated lists of entity records followed by a required int
 * worldId at tag 9. Each list is created once and has no setter, so deserialization appends
 * decoded items and an empty list writes nothing. enemys and npcs share the element type
 * WorldNPCInfoMsg, and unionPlayers and enemyUnionPlayers share UnionPlayerPosInfoMsg, so only the
 * tag number tells each pair apart. The lists are independent, and nothing stops the same entity
 * from appearing in more than one.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SWorldSpriteInfoMsg319")]
  public partial class SWorldSpriteInfoMsg319 : global::ProtoBuf.IExtensible
  {
    public SWorldSpriteInfoMsg319() {}
    
    /// <summary>
    /// Tag 1. Each DragonPlayer is written as its own length-prefixed entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonPlayer> _dragonPlayers = new global::System.Collections.Generic.List<DragonPlayer>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dragonPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonPlayer> dragonPlayers
    {
      get { return _dragonPlayers; }
    }
  
    /// <summary>
    /// Tag 2, the same element type as unionPlayers at tag 8; swapping the tags would silently move
    /// records between the two lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionPlayerPosInfoMsg> _enemyUnionPlayers = new global::System.Collections.Generic.List<UnionPlayerPosInfoMsg>();
    [global::ProtoBuf.ProtoMember(2, Name=@"enemyUnionPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionPlayerPosInfoMsg> enemyUnionPlayers
    {
      get { return _enemyUnionPlayers; }
    }
  
    /// <summary>
    /// Tag 3, the same element type as npcs at tag 6, so the tag alone decides which list an entry
    /// lands in.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WorldNPCInfoMsg> _enemys = new global::System.Collections.Generic.List<WorldNPCInfoMsg>();
    [global::ProtoBuf.ProtoMember(3, Name=@"enemys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldNPCInfoMsg> enemys
    {
      get { return _enemys; }
    }
  
    /// <summary>
    /// Tag 4. Entries are appended in stream order, so deserializing into an already populated
    /// instance keeps the earlier members.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WorldTeamMemberInfo> _members = new global::System.Collections.Generic.List<WorldTeamMemberInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldTeamMemberInfo> members
    {
      get { return _members; }
    }
  
    private readonly global::System.Collections.Generic.List<Monster> _monsters = new global::System.Collections.Generic.List<Monster>();
    [global::ProtoBuf.ProtoMember(5, Name=@"monsters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Monster> monsters
    {
      get { return _monsters; }
    }
  
    /// <summary>
    /// Tag 6. Decoded entries go here only when written under tag 6, even though their type matches
    /// enemys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WorldNPCInfoMsg> _npcs = new global::System.Collections.Generic.List<WorldNPCInfoMsg>();
    [global::ProtoBuf.ProtoMember(6, Name=@"npcs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldNPCInfoMsg> npcs
    {
      get { return _npcs; }
    }
  
    private readonly global::System.Collections.Generic.List<WorldOrganPosInfoMsg> _organs = new global::System.Collections.Generic.List<WorldOrganPosInfoMsg>();
    [global::ProtoBuf.ProtoMember(7, Name=@"organs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WorldOrganPosInfoMsg> organs
    {
      get { return _organs; }
    }
  
    /// <summary>
    /// Tag 8, sharing its element type with enemyUnionPlayers at tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionPlayerPosInfoMsg> _unionPlayers = new global::System.Collections.Generic.List<UnionPlayerPosInfoMsg>();
    [global::ProtoBuf.ProtoMember(8, Name=@"unionPlayers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionPlayerPosInfoMsg> unionPlayers
    {
      get { return _unionPlayers; }
    }
  
    private int _worldId;
    /// <summary>
    /// The only required field here, so worldId is written even when zero, unlike the lists, which
    /// are omitted when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
