namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionDungeonEndMsg1393")]
  public partial class SUnionDungeonEndMsg1393 : global::ProtoBuf.IExtensible
  {
    public SUnionDungeonEndMsg1393() {}
    
    private float _joinDungeonTime;
    /// <summary>
    /// FixedSize stores the float in exactly four bytes, so 0.5 and 12345.6 take the same space on
    /// the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"joinDungeonTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float joinDungeonTime
    {
      get { return _joinDungeonTime; }
      set { _joinDungeonTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
