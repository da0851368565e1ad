/*
 * Combines two required ints, gloryPoint at tag 1 and isCreater at tag 3, with a repeated list at
 * tag 2. The list holds DragongroupLadderMemberInfo, the same element type carried by
 * SDragongroupLadderMemberInfoMsg1401.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragongroupLadderMemberMsg1440")]
  public partial class SDragongroupLadderMemberMsg1440 : global::ProtoBuf.IExtensible
  {
    public SDragongroupLadderMemberMsg1440() {}
    
    private int _gloryPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gloryPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gloryPoint
    {
      get { return _gloryPoint; }
      set { _gloryPoint = value; }
    }
    /// <summary>
    /// By tag, the list sits between the two required scalars. Each element is its own
    /// length-delimited field with key byte 18.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragongroupLadderMemberInfo> _info = new global::System.Collections.Generic.List<DragongroupLadderMemberInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragongroupLadderMemberInfo> info
    {
      get { return _info; }
    }
  
    /// <summary>
    /// isCreater is an int, not a bool, so its range is not limited to 0 and 1. Its key byte is 24.
    /// </summary>
    private int _isCreater;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isCreater", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isCreater
    {
      get { return _isCreater; }
      set { _isCreater = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
