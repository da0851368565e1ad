/*
 * Wraps one optional EncouragementInfo sub-message under tag 1, written only when it is non-null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateEncouragementInfoMsg812")]
  public partial class BUpdateEncouragementInfoMsg812 : global::ProtoBuf.IExtensible
  {
    public BUpdateEncouragementInfoMsg812() {}
    
    /// <summary>
    /// Null until set or decoded, so consumers must check it. When present, it is encoded
    /// length-delimited with the key byte 0A.
    /// </summary>
    private EncouragementInfo _encouragementInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"encouragementInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EncouragementInfo encouragementInfo
    {
      get { return _encouragementInfo; }
      set { _encouragementInfo = value; }
    }
    /// <summary>
    /// Keeps unknown tags across round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
