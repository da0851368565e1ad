/*
 * Protobuf-net contract with no declared fields, so it serializes to an empty body. Any tags a
 * sender adds are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SHeartBeatResultMsg401")]
  [Serializable]
  public class SHeartBeatResultMsg401 : IExtensible
  {
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
