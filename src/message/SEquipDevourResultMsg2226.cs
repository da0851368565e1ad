namespace message
{
    using ProtoBuf;
    using System;

    [ProtoContract(Name="SEquipDevourResultMsg2226"), Serializable]
    public class SEquipDevourResultMsg2226 : IExtensible
    {
        private int _result;
        private int _exp;
        private string _equipId;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 1, varint; the result code is sent even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="result", DataFormat=DataFormat.TwosComplement)]
        public int result
        {
            get
            {
                return this._result;
            }
            set
            {
                this._result = value;
            }
        }

        /// <summary>
        /// Tag 2; a negative exp is valid for the encoding but costs ten bytes as a
        /// two's-complement varint.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
        public int exp
        {
            get
            {
                return this._exp;
            }
            set
            {
                this._exp = value;
            }
        }

        /// <summary>
        /// Tag 3, written as length-prefixed UTF-8.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="equipId", DataFormat=DataFormat.Default)]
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
