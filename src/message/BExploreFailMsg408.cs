/*
 * Protobuf-net contract with one required int, type, under tag 1. Because it is required it is
 * written even when 0, so a receiver gets an explicit 0 rather than a missing field.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"BExploreFailMsg408")]
  [Serializable]
  public class BExploreFailMsg408 : IExtensible
  {
    private int _type;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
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
