/*
 * Pairs a required integer result (tag 1) with a repeated list of DragonWarRewardInfo entries (tag
 * 2). Each entry is written as a nested message.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDragonWarRewardResultMsg1293")]
  public partial class SSendDragonWarRewardResultMsg1293 : global::ProtoBuf.IExtensible {
    public SSendDragonWarRewardResultMsg1293() {}
    
    /// <summary>
    /// result is an int rather than a bool, so it can carry more than two values. It is written
    /// even when 0.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// The list is readonly and never null. An empty list adds nothing to the output, and
    /// deserializing into a reused instance adds to the entries already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.DragonWarRewardInfo> _rewardInfo = new global::System.Collections.Generic.List<message.DragonWarRewardInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.DragonWarRewardInfo> rewardInfo {
      get { return _rewardInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
