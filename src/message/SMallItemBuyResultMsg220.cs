/*
 * Defines a protobuf-net contract with a required int result at tag 1 and an optional nested
 * MallItemData at tag 2.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMallItemBuyResultMsg220")]
    public partial class SMallItemBuyResultMsg220 : global::ProtoBuf.IExtensible
    {
        public SMallItemBuyResultMsg220() {}
        
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Null by default and omitted while null, so a reader that receives no tag 2 leaves item
        /// null; callers must check it before use. When it is present, it is a complete
        /// MallItemData with its own required fields.
        /// </summary>
        private message.MallItemData _item = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public message.MallItemData item
        {
            get { return _item; }
            set { _item = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
