namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    [ProtoContract(Name="EquipDevourModel"), Serializable]
    public class EquipDevourModel : IExtensible
    {
        /// <summary>
        /// Readonly and created at construction, so the list is never null; protobuf-net appends
        /// deserialized items to it, and callers fill it through the getter because there is no
        /// setter.
        /// </summary>
        private readonly List<EquipItemPropInfo> _prop = new List<EquipItemPropInfo>();
        private string _equipId;
        private int _level;
        private int _exp;
        private int _battlepower;
        private IExtension extensionObject;

        /// <summary>
        /// Tag 5, declared first; the wire order still follows tags 1 to 5 regardless of property
        /// order.
        /// </summary>
        [ProtoMember(5, Name="battlepower", DataFormat=DataFormat.TwosComplement, IsRequired=true)]
        public int battlepower
        {
            get
            {
                return this._battlepower;
            }
            set
            {
                this._battlepower = value;
            }
        }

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
        /// Repeated field: each element is written as its own tag-4 sub-message, and an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(4, Name="prop", DataFormat=DataFormat.Default)]
        public List<EquipItemPropInfo> prop
        {
            get
            {
                return this._prop;
            }
        }

        /// <summary>
        /// Required varint at tag 3; an exp of 0 is still sent.
        /// </summary>
        [ProtoMember(3, IsRequired=true, Name="exp", DataFormat=DataFormat.TwosComplement)]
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
        /// Required varint at tag 2, written even when the level is 0.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="level", DataFormat=DataFormat.TwosComplement)]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// Returns the lazily created unknown-field store.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
