/*
 * Declares a protobuf-net message made of five int lists, autoStates, sellEquipStates, chatAgree,
 * autoPlay and dropStates, with two optional ints, quickTalk and quickChat, between them at field
 * numbers 3 and 4. The lists are fixed at construction and have no setters, so both callers and
 * the deserializer add to them in place. dropStates shares its name with field 2 of
 * CAutoSellStateMsg634 but sits at field 7 here; the field number, not the name, decides its place
 * on the wire.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SSendGameAutoStateMsg637")]
    public class SSendGameAutoStateMsg637 : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<int> _autoStates = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated, unpacked field, so each element carries its own tag. The values 1, 2 and 3
        /// take six bytes: a tag byte plus a value byte for each. An empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"autoStates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> autoStates
        {
            get { return _autoStates; }
        }

        private readonly global::System.Collections.Generic.List<int> _sellEquipStates = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"sellEquipStates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> sellEquipStates
        {
            get { return _sellEquipStates; }
        }

        private int _quickTalk = default;
        /// <summary>
        /// quickTalk and quickChat are skipped while they are 0 and read back as 0 when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"quickTalk", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int quickTalk
        {
            get { return _quickTalk; }
            set { _quickTalk = value; }
        }
        private int _quickChat = default;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"quickChat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int quickChat
        {
            get { return _quickChat; }
            set { _quickChat = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _chatAgree = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// As with the other lists, deserializing into an instance that already holds items appends
        /// rather than replaces, so a reused instance needs its lists cleared first.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name = @"chatAgree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> chatAgree
        {
            get { return _chatAgree; }
        }

        private readonly global::System.Collections.Generic.List<int> _autoPlay = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(6, Name = @"autoPlay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> autoPlay
        {
            get { return _autoPlay; }
        }

        private readonly global::System.Collections.Generic.List<int> _dropStates = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(7, Name = @"dropStates", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dropStates
        {
            get { return _dropStates; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
