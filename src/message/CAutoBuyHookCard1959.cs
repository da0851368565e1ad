/*
 * Contract holding one required bool, isauto, on tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAutoBuyHookCard1959")]
  public partial class CAutoBuyHookCard1959 : global::ProtoBuf.IExtensible
  {
    public CAutoBuyHookCard1959() {}
    
    private bool _isauto;
    /// <summary>
    /// Being required, false is written explicitly as 08 00 and true as 08 01, so the receiver sees
    /// the field either way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isauto", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isauto
    {
      get { return _isauto; }
      set { _isauto = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
