/*
 * Returns a repeated list of AdvenTureSupportForHelpInfo entries together with two required
 * integers as a protobuf-net contract; the list sits at tag 1 and the integers at tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqAdvenTureSupportForHelpList1014")]
  public partial class SReqAdvenTureSupportForHelpList1014 : global::ProtoBuf.IExtensible
  {
    public SReqAdvenTureSupportForHelpList1014() {}
    
    /// <summary>
    /// Each entry is encoded as a separate length-prefixed sub-message under tag 1; the list object
    /// is fixed for the instance's lifetime and starts empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AdvenTureSupportForHelpInfo> _forHelpList = new global::System.Collections.Generic.List<AdvenTureSupportForHelpInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"forHelpList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AdvenTureSupportForHelpInfo> forHelpList
    {
      get { return _forHelpList; }
    }
  
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    /// <summary>
    /// Required fields are written even at 0, so a zero todayHelpNum still appears on the wire.
    /// </summary>
    private int _todayHelpNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"todayHelpNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayHelpNum
    {
      get { return _todayHelpNum; }
      set { _todayHelpNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
