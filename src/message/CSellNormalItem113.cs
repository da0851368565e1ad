/*
 * Defines one protobuf-net message holding an item model id, an item count, an isbind value and an
 * optional bagType. Tags 1 to 3 are required, so they are written even when zero. Tag 4 is left
 * out whenever it equals its default of zero.
 */
using System;

using ProtoBuf;

namespace message
{
    /// <summary>
    /// protobuf-net identifies each field on the wire by the number in its ProtoMember attribute,
    /// not by the property name, so renumbering a member breaks exchange with peers that still use
    /// the old numbers.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSellNormalItem113")]
    public class CSellNormalItem113 : global::ProtoBuf.IExtensible
    {
        public CSellNormalItem113()
        {
        }
        
        private int _itemModelId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemModelId
        {
            get { return _itemModelId; }
            set { _itemModelId = value; }
        }
        private int _itemCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int itemCount
        {
            get { return _itemCount; }
            set { _itemCount = value; }
        }
        private int _isbind;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isbind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int isbind
        {
            get { return _isbind; }
            set { _isbind = value; }
        }
        private int _bagType = default(int);
        /// <summary>
        /// A reader cannot tell a missing bagType from one sent as zero, because both leave the
        /// field at its initializer of zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bagType
        {
            get { return _bagType; }
            set { _bagType = value; }
        }
        /// <summary>
        /// Stores fields with unknown tags found while reading, so they are written back out when
        /// the same instance is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
