/*
 * Protobuf-net contract with one required int, dragonId, under tag 1, written as a varint even
 * when 0. Fields with unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CEnterDragonTreasueMsg410")]
  [Serializable]
  public class CEnterDragonTreasueMsg410 : IExtensible
  {
    private int _dragonId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"dragonId", DataFormat = DataFormat.TwosComplement)]
    public int dragonId
    {
      get { return _dragonId; }
      set { _dragonId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
