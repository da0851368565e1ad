/*
 * Carries an equipment id string and an integer level as a protobuf-net message with two required
 * fields, at tags 1 and 2.
 */
namespace message
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="CEquipBreakThoughMsg2227"), Serializable]
    public class CEquipBreakThoughMsg2227 : IExtensible
    {
        private string _equipId;
        private int _devourLevel;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1 is a length-prefixed UTF-8 string, marked required rather than optional with a
        /// default.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="equipId", DataFormat=DataFormat.Default)]
        public string equipId
        {
            get
            {
                return this._equipId;
            }
            set
            {
                this._equipId = value;
            }
        }

        /// <summary>
        /// Tag 2 is a plain varint; being required, it is written even when it is 0, and a negative
        /// value costs ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="devourLevel", DataFormat=DataFormat.TwosComplement)]
        public int devourLevel
        {
            get
            {
                return this._devourLevel;
            }
            set
            {
                this._devourLevel = value;
            }
        }

        /// <summary>
        /// Returns the per-instance store protobuf-net uses for unknown tags, creating it only when
        /// createIfMissing is true; without it such fields are lost on a round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
