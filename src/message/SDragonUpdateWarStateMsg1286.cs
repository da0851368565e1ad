/*
 * Carries one required integer, currState, under tag 1, written even when 0. Its values are not
 * interpreted by this type.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonUpdateWarStateMsg1286")]
  public partial class SDragonUpdateWarStateMsg1286 : global::ProtoBuf.IExtensible {
    public SDragonUpdateWarStateMsg1286() {}
    
    private int _currState;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currState {
      get { return _currState; }
      set { _currState = value; }
    }
    /// <summary>
    /// Created on demand by Extensible.GetExtensionObject. It stores undeclared fields from a read
    /// so that they are written back on the next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
