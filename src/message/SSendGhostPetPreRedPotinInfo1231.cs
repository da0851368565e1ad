/*
 * Aggregates flags and collections at tags 1 to 8: four required bools, two repeated lists of
 * sub-messages, one repeated int list and one optional nested GhostPetBattleInfo. The required
 * bools always reach the wire, while the lists and the nested object are left out when empty or
 * null. Members are declared in tag order, but only the ProtoMember numbers fix the encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendGhostPetPreRedPotinInfo1231")]
  public partial class SSendGhostPetPreRedPotinInfo1231 : global::ProtoBuf.IExtensible
  {
    public SSendGhostPetPreRedPotinInfo1231() {}
    
    /// <summary>
    /// Required, so false is written explicitly at tag 1.
    /// </summary>
    private bool _battleHadRedPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleHadRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool battleHadRedPoint
    {
      get { return _battleHadRedPoint; }
      set { _battleHadRedPoint = value; }
    }
    private readonly global::System.Collections.Generic.List<GhostPetSpecificInfo> _battlePetSpecificInfo = new global::System.Collections.Generic.List<GhostPetSpecificInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"battlePetSpecificInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetSpecificInfo> battlePetSpecificInfo
    {
      get { return _battlePetSpecificInfo; }
    }
  
    /// <summary>
    /// Not marked packed, so protobuf-net writes each int with its own tag rather than as one
    /// length-prefixed block.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _canComposeModelId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"canComposeModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> canComposeModelId
    {
      get { return _canComposeModelId; }
    }
  
    private bool _compoundRedPoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"compoundRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool compoundRedPoint
    {
      get { return _compoundRedPoint; }
      set { _compoundRedPoint = value; }
    }
    private bool _dispatchRedPoint;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"dispatchRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dispatchRedPoint
    {
      get { return _dispatchRedPoint; }
      set { _dispatchRedPoint = value; }
    }
    private bool _fuseHadRedPoint;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fuseHadRedPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool fuseHadRedPoint
    {
      get { return _fuseHadRedPoint; }
      set { _fuseHadRedPoint = value; }
    }
    /// <summary>
    /// Optional nested message: when it is null nothing is written at tag 7, and a receiver sees
    /// null when tag 7 is missing.
    /// </summary>
    private GhostPetBattleInfo _ghostPetBattleInfo = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ghostPetBattleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public GhostPetBattleInfo ghostPetBattleInfo
    {
      get { return _ghostPetBattleInfo; }
      set { _ghostPetBattleInfo = value; }
    }
    /// <summary>
    /// Same element type as tag 1 of SSendGhostPetDrawInfo1225; here it sits at tag 8 and is filled
    /// in place during decode.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GhostPetDrawClassifyInfo> _ghostPetDrawClassifyInfo = new global::System.Collections.Generic.List<GhostPetDrawClassifyInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"ghostPetDrawClassifyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetDrawClassifyInfo> ghostPetDrawClassifyInfo
    {
      get { return _ghostPetDrawClassifyInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
