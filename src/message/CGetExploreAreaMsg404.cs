/*
 * Protobuf-net contract with no declared fields, so it serializes to an empty body. Only the
 * extension object can hold data, namely any tags a sender includes.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CGetExploreAreaMsg404")]
  [Serializable]
  public class CGetExploreAreaMsg404 : IExtensible
  {
    private IExtension extensionObject;

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
