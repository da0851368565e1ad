/*
 * Wraps a single optional nested Cele5ConfigInfo under protobuf tag 1, so an instance with nothing
 * set serializes to no field data at all.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReqIntegralRewardResultMsg10019")]
  public partial class SReqIntegralRewardResultMsg10019 : global::ProtoBuf.IExtensible
  {
    public SReqIntegralRewardResultMsg10019() {}
    
    /// <summary>
    /// Stays null when tag 1 is absent from the incoming stream.
    /// </summary>
    private Cele5ConfigInfo _configInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"configInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele5ConfigInfo configInfo
    {
      get { return _configInfo; }
      set { _configInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
