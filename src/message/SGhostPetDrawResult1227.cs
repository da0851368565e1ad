/*
 * Carries an optional classify sub-message, a required integer resultCode and a repeated list of
 * openBoxItem rewards; a reader must allow for the sub-message being null and the list being
 * empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetDrawResult1227")]
  public partial class SGhostPetDrawResult1227 : global::ProtoBuf.IExtensible
  {
    public SGhostPetDrawResult1227() {}
    
    /// <summary>
    /// Null unless assigned or read, and tag 1 is written only when it is non-null.
    /// </summary>
    private GhostPetDrawClassifyInfo _ghostPetDrawClassifyInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ghostPetDrawClassifyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public GhostPetDrawClassifyInfo ghostPetDrawClassifyInfo
    {
      get { return _ghostPetDrawClassifyInfo; }
      set { _ghostPetDrawClassifyInfo = value; }
    }
    /// <summary>
    /// Written even when 0, as a plain varint.
    /// </summary>
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    /// <summary>
    /// Getter-only; protobuf-net adds each tag 3 record to this list, so merging into a used
    /// instance appends to the old rewards.
    /// </summary>
    private readonly global::System.Collections.Generic.List<openBoxItem> _rewards = new global::System.Collections.Generic.List<openBoxItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<openBoxItem> rewards
    {
      get { return _rewards; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
