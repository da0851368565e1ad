/*
 * Protobuf-net contract with two required ints, unionId under tag 1 and type under tag 2. Both are
 * always written, zeros included. The layout matches SHandleInviteJoinUnionMsg386, but the two are
 * separate contract names.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CHandleInviteJoinUnionMsg385")]
  [Serializable]
  public class CHandleInviteJoinUnionMsg385 : IExtensible
  {
    private int _unionId;
    private int _type;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"unionId", DataFormat = DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
