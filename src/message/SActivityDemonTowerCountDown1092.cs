/*
 * Declares a protobuf-net message with one required int, lastSeconds, at tag 1. Because it is
 * required, the field is written even when it is 0, so a reader receives an explicit zero rather
 * than an absent field.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
        [Serializable, ProtoContract(Name=@"SActivityDemonTowerCountDown1092")]
            public class SActivityDemonTowerCountDown1092 : IExtensible
            {
                  private int _lastSeconds;
                /// <summary>
                /// Encoded as a varint, values 0 to 127 take one byte and 128 takes two.
                /// </summary>
                [ProtoMember(1, IsRequired = true, Name=@"lastSeconds", DataFormat = DataFormat.TwosComplement)]
                  public int lastSeconds
                  {
                      get { return _lastSeconds; }
                      set { _lastSeconds = value; }
                  }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
              { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    
}
