/*
 * Pairs an optional PosInlayInfo at tag 1 with a required bool, result at tag 2, in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonDevourButton2016")]
  public partial class SDragonDevourButton2016 : global::ProtoBuf.IExtensible
  {
    public SDragonDevourButton2016() {}
    
    /// <summary>
    /// May be null on a received message, since the sender can leave tag 1 out, while result is
    /// written regardless.
    /// </summary>
    private PosInlayInfo _posInlayInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"posInlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PosInlayInfo posInlayInfo
    {
      get { return _posInlayInfo; }
      set { _posInlayInfo = value; }
    }
    /// <summary>
    /// The key byte for this tag is 16, followed by 0 or 1.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
