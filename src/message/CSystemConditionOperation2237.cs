/*
 * Defines a protobuf-net message whose single int is written as field 1, with an extension object
 * that holds any fields the contract does not know.
 */
namespace message
{
    using ProtoBuf;
    using System;

    /// <summary>
    /// Client request carrying one required integer, always written, even when it is 0.
    /// </summary>
    [ProtoContract(Name="CSystemConditionOperation2237"), Serializable]
    public class CSystemConditionOperation2237 : IExtensible
    {
        private int _info;
        private IExtension extensionObject;

        /// <summary>
        /// The number 1 is the wire identity; with TwosComplement a negative info costs ten bytes
        /// as a varint.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="info", DataFormat=DataFormat.TwosComplement)]
        public int info
        {
            get
            {
                return this._info;
            }
            set
            {
                this._info = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The extension store is created only when createIfMissing is true; otherwise this can
            // return null.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
