/*
 * Defines a protobuf-net contract with five fields. A string (tag 1) and a bool (tag 2) are marked
 * required and are written on every serialization. Two ints and a bool (tags 3 to 5) are written
 * only when they differ from 0 or false. Instances of this type are the list elements of
 * SBlackMarketGetSaleItemBaseInfoMsg224. Fields read under tags this class does not declare are
 * kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BlackMarketSaleItemBaseInfo")]
    public partial class BlackMarketSaleItemBaseInfo : global::ProtoBuf.IExtensible
    {
        public BlackMarketSaleItemBaseInfo() {}
        
        /// <summary>
        /// There is no initializer, so id stays null until something sets it.
        /// </summary>
        private string _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string id
        {
            get { return _id; }
            set { _id = value; }
        }

        private bool _onSell;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"onSell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool onSell
        {
            get { return _onSell; }
            set { _onSell = value; }
        }

        /// <summary>
        /// The initializer must stay equal to the DefaultValue below. A currPrice of 0 is left off
        /// the wire, and a reader that finds no tag 3 keeps this initializer, so both sides agree
        /// on 0.
        /// </summary>
        private int _currPrice = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int currPrice
        {
            get { return _currPrice; }
            set { _currPrice = value; }
        }

        private bool _pricing = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pricing", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool pricing
        {
            get { return _pricing; }
            set { _pricing = value; }
        }

        private int _nameId = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nameId
        {
            get { return _nameId; }
            set { _nameId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
