/*
 * Defines a protobuf-net message with a repeated AtInstanceDropItems list and three required
 * scalars, mirrorId, result and useTime, numbered 1 to 4 in name order. The required scalars are
 * always written, even at 0 or false. The list is get-only, so a read appends decoded entries to
 * it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMirrorBossInstanceEndMsg2040")]
  public partial class SMirrorBossInstanceEndMsg2040 : global::ProtoBuf.IExtensible
  {
    public SMirrorBossInstanceEndMsg2040() {}
    
    /// <summary>
    /// Never null. Zero entries produce no field 1 at all, and the list reads back empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _dropItems = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(1, Name=@"dropItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> dropItems
    {
      get { return _dropItems; }
    }
  
    private int _mirrorId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mirrorId
    {
      get { return _mirrorId; }
      set { _mirrorId = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Varint encoded: a value of 300 takes two bytes, and negative values take ten.
    /// </summary>
    private int _useTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"useTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useTime
    {
      get { return _useTime; }
      set { _useTime = value; }
    }
    /// <summary>
    /// Keeps unmapped fields so that re-serializing this message does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
