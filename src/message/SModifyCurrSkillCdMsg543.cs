/*
 * Defines a protobuf-net message holding two get-only int lists, skillIds as field 1 and time as
 * field 2. Neither list is packed, so each element is written as its own tag and varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SModifyCurrSkillCdMsg543")]
  public partial class SModifyCurrSkillCdMsg543 : global::ProtoBuf.IExtensible
  {
    public SModifyCurrSkillCdMsg543() {}
    
    private readonly global::System.Collections.Generic.List<int> _skillIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"skillIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> skillIds
    {
      get { return _skillIds; }
    }
  
    /// <summary>
    /// Filled independently of skillIds. Nothing in the class checks that both lists end up with
    /// the same count.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _time = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> time
    {
      get { return _time; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
