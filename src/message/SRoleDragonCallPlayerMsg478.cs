/*
 * Defines a protobuf message that pairs a required int callRoleId at tag 1 with a required string
 * callRoleName at tag 2.
 */
using System;
using ProtoBuf;

namespace message {
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRoleDragonCallPlayerMsg478")]
  public class SRoleDragonCallPlayerMsg478 : global::ProtoBuf.IExtensible
  {
    public SRoleDragonCallPlayerMsg478() {}
    
    private int _callRoleId;
    /// <summary>
    /// Same name, tag and varint int32 format as callRoleId in CDragonTranCallRoleMsg479.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"callRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int callRoleId
    {
      get { return _callRoleId; }
      set { _callRoleId = value; }
    }
    private string _callRoleName;
    /// <summary>
    /// Written as a length prefix followed by the string's UTF-8 bytes, so its wire size grows with
    /// the encoded byte length rather than the character count.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"callRoleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string callRoleName
    {
      get { return _callRoleName; }
      set { _callRoleName = value; }
    }
  
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
