/*
 * Sends one required int in field 1, with nothing else but the unknown-field store.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CChangeTeamStateMsg1348")]
    public class CChangeTeamStateMsg1348 : IExtensible
    {
        private int _state;
        private IExtension extensionObject;
        
        /// <summary>
        /// Required, so a state of 0 is still written as 08 00 and not dropped; a negative state
        /// would take ten varint bytes.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="state", DataFormat=DataFormat.TwosComplement)]
        public int state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
