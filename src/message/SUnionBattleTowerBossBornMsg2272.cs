namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionBattleTowerBossBornMsg2272")]
  public partial class SUnionBattleTowerBossBornMsg2272 : global::ProtoBuf.IExtensible
  {
    public SUnionBattleTowerBossBornMsg2272() {}
    
    /// <summary>
    /// Keeps any fields received from the peer so they are written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
