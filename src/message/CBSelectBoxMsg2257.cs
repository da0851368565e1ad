/*
 * Contract with a single required int, boxid, on tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBSelectBoxMsg2257")]
  public partial class CBSelectBoxMsg2257 : global::ProtoBuf.IExtensible
  {
    public CBSelectBoxMsg2257() {}
    
    private int _boxid;
    /// <summary>
    /// Required, so boxid 0 still goes out as 08 00; a negative boxid would take ten bytes because
    /// TwosComplement sign-extends it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boxid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxid
    {
      get { return _boxid; }
      set { _boxid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
