/*
 * Holds one optional CeleRechargeInfo as field 1, plus an extension store for fields this contract
 * does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRechargeRewardResultMsg10012")]
  public partial class SRechargeRewardResultMsg10012 : global::ProtoBuf.IExtensible
  {
    public SRechargeRewardResultMsg10012() {}
    
    /// <summary>
    /// Null until assigned and left off the wire while null, so a reader must null-check it.
    /// </summary>
    private CeleRechargeInfo _infos = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CeleRechargeInfo infos
    {
      get { return _infos; }
      set { _infos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
