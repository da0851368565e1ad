/*
 * Sends one required int and two optional ints; the optional ones are dropped from the wire when
 * they are 0 and read back as 0 when absent.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SUnionWarUpdateSignMsg1355")]
    public class SUnionWarUpdateSignMsg1355 : IExtensible
    {
        private int _signState;
        private int _lastTime;
        private int _matchType;
        private IExtension extensionObject;
        
        /// <summary>
        /// Written even when 0, so a reader always finds field 1.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="signState", DataFormat=DataFormat.TwosComplement)]
        public int signState
        {
            get
            {
                return this._signState;
            }
            set
            {
                this._signState = value;
            }
        }
        
        /// <summary>
        /// Optional with DefaultValue(0): a lastTime of 0 writes nothing, while 90 writes 10 5A; a
        /// negative value would take ten varint bytes.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="lastTime", DataFormat=DataFormat.TwosComplement)]
        public int lastTime
        {
            get
            {
                return this._lastTime;
            }
            set
            {
                this._lastTime = value;
            }
        }
        
        /// <summary>
        /// Follows the same rule as lastTime under key 18; a 0 here cannot be told apart from a
        /// message that left the field out.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="matchType", DataFormat=DataFormat.TwosComplement)]
        public int matchType
        {
            get
            {
                return this._matchType;
            }
            set
            {
                this._matchType = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
