/*
 * Declares a protobuf-net message with a single required bool, onHookState.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace message
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CSyncOnHookStateMsg633")]
    public class CSyncOnHookStateMsg633 : global::ProtoBuf.IExtensible
    {
        private bool _onHookState;
        /// <summary>
        /// Because the field is required, it is written for false as well as true, so the body is
        /// never empty. It always takes two bytes: tag 0x08, then 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"onHookState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool onHookState
        {
            get { return _onHookState; }
            set { _onHookState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
