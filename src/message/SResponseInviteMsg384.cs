/*
 * Protobuf-net contract whose only field is a repeated list of InviteUnionInfo under tag 1. The
 * list is get-only and never null, and deserialization adds entries to it. An empty list produces
 * an empty body.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SResponseInviteMsg384")]
  [Serializable]
  public class SResponseInviteMsg384 : IExtensible
  {
    private readonly List<InviteUnionInfo> _inviteInfo = new List<InviteUnionInfo>();
    private IExtension extensionObject;

    [ProtoMember(1, Name = @"inviteInfo", DataFormat = DataFormat.Default)]
    public List<InviteUnionInfo> inviteInfo
    {
      get { return _inviteInfo; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
