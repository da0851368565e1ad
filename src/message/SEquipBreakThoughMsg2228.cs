namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="SEquipBreakThoughMsg2228"), Serializable]
    public class SEquipBreakThoughMsg2228 : IExtensible
    {
        private int _result;
        private EquipDevourModel _model;
        private IExtension extensionObject;

        /// <summary>
        /// Required varint at tag 1, so it is sent even when 0.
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
        /// Nested message, written length-prefixed. When it is null nothing is written, and after
        /// reading a message without tag 2 it stays null, so readers must check it before use.
        /// </summary>
        [DefaultValue((string) null), ProtoMember(2, IsRequired=false, Name="model", DataFormat=DataFormat.Default)]
        public EquipDevourModel model
        {
            get
            {
                return this._model;
            }
            set
            {
                this._model = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
