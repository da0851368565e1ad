/*
 * Declares a protobuf-net contract with three repeated fields, an int list activeFetters and lists
 * of GhostPetBattleStateChange and GhostPetBattlePositionInfo, plus a required int resultCode
 * under tag 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateGhostPetBattleResult1128")]
  public partial class SUpdateGhostPetBattleResult1128 : global::ProtoBuf.IExtensible
  {
    public SUpdateGhostPetBattleResult1128() {}
    
    /// <summary>
    /// Not marked packed, so each int in activeFetters is written with its own tag 1 key followed
    /// by its varint; three entries cost three keys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _activeFetters = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"activeFetters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> activeFetters
    {
      get { return _activeFetters; }
    }
  
    /// <summary>
    /// Getter-only and created up front, so the property is not null after construction;
    /// deserialization appends decoded items to this existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GhostPetBattleStateChange> _ghostPetBattleStateChange = new global::System.Collections.Generic.List<GhostPetBattleStateChange>();
    [global::ProtoBuf.ProtoMember(2, Name=@"ghostPetBattleStateChange", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetBattleStateChange> ghostPetBattleStateChange
    {
      get { return _ghostPetBattleStateChange; }
    }
  
    /// <summary>
    /// Each GhostPetBattlePositionInfo is written as a separate length-prefixed tag 3 entry, and
    /// the list keeps the order in which entries were read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GhostPetBattlePositionInfo> _petBattlePositionList = new global::System.Collections.Generic.List<GhostPetBattlePositionInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"petBattlePositionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetBattlePositionInfo> petBattlePositionList
    {
      get { return _petBattlePositionList; }
    }
  
    private int _resultCode;
    /// <summary>
    /// resultCode is required and so always written, even when the three lists are all empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
