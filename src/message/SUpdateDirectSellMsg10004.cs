/*
 * Declares a protobuf-net contract wrapping one optional nested message, info, of type
 * DirectSellInfo under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateDirectSellMsg10004")]
  public partial class SUpdateDirectSellMsg10004 : global::ProtoBuf.IExtensible
  {
    public SUpdateDirectSellMsg10004() {}
    
    /// <summary>
    /// Starts as null; with IsRequired false a null info is simply left off the wire, so after
    /// reading a message without tag 1 info is still null.
    /// </summary>
    private DirectSellInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DirectSellInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
