/*
 * Carries two required integers, OutlineHookTime and autobuycard, and three repeated sub-message
 * lists as protobuf fields 1 to 5: blessInfo of BlessInfo, and outlineFriendData and
 * outlineUnionData, both of OutlineFriendData. The integers read and write their backing fields
 * directly, while each list is allocated once and filled in place by protobuf-net. The two
 * OutlineFriendData lists share an element type but are separate fields, told apart only by tags 4
 * and 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOutlineOnHookResult1951")]
  public partial class SOutlineOnHookResult1951 : global::ProtoBuf.IExtensible
  {
    public SOutlineOnHookResult1951() {}
    
    private int _OutlineHookTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"OutlineHookTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int OutlineHookTime
    {
      get { return _OutlineHookTime; }
      set { _OutlineHookTime = value; }
    }
    /// <summary>
    /// Sent as a plain int32 varint even when zero, because IsRequired is set.
    /// </summary>
    private int _autobuycard;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"autobuycard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int autobuycard
    {
      get { return _autobuycard; }
      set { _autobuycard = value; }
    }
    private readonly global::System.Collections.Generic.List<BlessInfo> _blessInfo = new global::System.Collections.Generic.List<BlessInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"blessInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BlessInfo> blessInfo
    {
      get { return _blessInfo; }
    }
  
    private readonly global::System.Collections.Generic.List<OutlineFriendData> _outlineFriendData = new global::System.Collections.Generic.List<OutlineFriendData>();
    [global::ProtoBuf.ProtoMember(4, Name=@"outlineFriendData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OutlineFriendData> outlineFriendData
    {
      get { return _outlineFriendData; }
    }
  
    /// <summary>
    /// Both lists hold the same type, so exchanging their tags would send decoded friend entries
    /// into the union list with no error.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OutlineFriendData> _outlineUnionData = new global::System.Collections.Generic.List<OutlineFriendData>();
    [global::ProtoBuf.ProtoMember(5, Name=@"outlineUnionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OutlineFriendData> outlineUnionData
    {
      get { return _outlineUnionData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
