/*
 * Protobuf-net contract with no declared fields, so it serializes to an empty body. Any incoming
 * tags are held in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CHeartBeatMsg400")]
  [Serializable]
  public class CHeartBeatMsg400 : IExtensible
  {
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
