/*
 * Defines a protobuf message carrying one required int, callRoleId at tag 1, plus an extension
 * store for undeclared tags.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDragonTranCallRoleMsg479")]
  public class CDragonTranCallRoleMsg479 : global::ProtoBuf.IExtensible
  {
    public CDragonTranCallRoleMsg479() {}
    
    private int _callRoleId;
    /// <summary>
    /// Required, so it is written even when 0; a negative id costs ten bytes under varint encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"callRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int callRoleId
    {
      get { return _callRoleId; }
      set { _callRoleId = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
