/*
 * Protobuf-net contract with one required string, text, under tag 1. The backing field has no
 * initializer, so text stays null until it is set or read.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SChatSystemMsg388")]
  [Serializable]
  public class SChatSystemMsg388 : IExtensible
  {
    private string _text;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"text", DataFormat = DataFormat.Default)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
