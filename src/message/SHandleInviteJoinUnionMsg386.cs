/*
 * Protobuf-net contract with two required ints, unionId under tag 1 and type under tag 2, so both
 * are written even when 0. It has the same layout as CHandleInviteJoinUnionMsg385 but its own
 * contract name.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SHandleInviteJoinUnionMsg386")]
  [Serializable]
  public class SHandleInviteJoinUnionMsg386 : IExtensible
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
