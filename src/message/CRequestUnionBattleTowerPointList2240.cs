namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;

    [ProtoContract(Name="CRequestUnionBattleTowerPointList2240"), Serializable]
    public class CRequestUnionBattleTowerPointList2240 : IExtensible
    {
        private int _listType;
        private int _isAll;
        private IExtension extensionObject;

        /// <summary>
        /// Declared before listType but tagged 2; protobuf-net writes fields by ascending tag, so
        /// listType still comes first, and an isAll of 0 is not written at all.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="isAll", DataFormat=DataFormat.TwosComplement)]
        public int isAll
        {
            get
            {
                return this._isAll;
            }
            set
            {
                this._isAll = value;
            }
        }

        /// <summary>
        /// Required, so it is written even when 0, unlike isAll.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="listType", DataFormat=DataFormat.TwosComplement)]
        public int listType
        {
            get
            {
                return this._listType;
            }
            set
            {
                this._listType = value;
            }
        }

        /// <summary>
        /// Keeps unrecognised tags so they survive a read and rewrite.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
