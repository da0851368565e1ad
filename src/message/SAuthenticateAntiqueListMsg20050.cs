/*
 * Carries a repeated AuthenticateAntiqueInfo list under tag 1 and nothing else besides the
 * extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAuthenticateAntiqueListMsg20050")]
  public partial class SAuthenticateAntiqueListMsg20050 : global::ProtoBuf.IExtensible
  {
    public SAuthenticateAntiqueListMsg20050() {}
    
    /// <summary>
    /// Created with the object and never null. Without a setter, senders add to it in place and
    /// decoding appends, so an empty list arrives as empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AuthenticateAntiqueInfo> _authenticateAntiqueInfos = new global::System.Collections.Generic.List<AuthenticateAntiqueInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"authenticateAntiqueInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AuthenticateAntiqueInfo> authenticateAntiqueInfos
    {
      get { return _authenticateAntiqueInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
