/*
 * Protobuf-net contract of a required bool result under tag 1 and an optional itemModelId under
 * tag 2. The extension object keeps fields with any other tag.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"BStartExploreResult403")]
  [Serializable]
  public class BStartExploreResult403 : IExtensible
  {
    private bool _result;
    private int _itemModelId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    /// <summary>
    /// With DefaultValue 0 and IsRequired false, a value of 0 is left off the wire. A reader that
    /// sees no tag 2 keeps the field at 0, so "sent as 0" and "not sent" cannot be told apart,
    /// while a value such as 5 is written as a tag 2 varint.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(2, IsRequired = false, Name = @"itemModelId", DataFormat = DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
