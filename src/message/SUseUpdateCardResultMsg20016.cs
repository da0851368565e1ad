/*
 * Carries a repeated list of SmashEggInfo under tag 1 and a required int type under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseUpdateCardResultMsg20016")]
  public partial class SUseUpdateCardResultMsg20016 : global::ProtoBuf.IExtensible
  {
    public SUseUpdateCardResultMsg20016() {}
    
    /// <summary>
    /// Created once and exposed without a setter; the deserializer appends each decoded
    /// SmashEggInfo, and an empty list writes no bytes, so a message holding only type yields an
    /// empty list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SmashEggInfo> _eggList = new global::System.Collections.Generic.List<SmashEggInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"eggList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SmashEggInfo> eggList
    {
      get { return _eggList; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
