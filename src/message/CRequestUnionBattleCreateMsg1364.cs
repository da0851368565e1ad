/*
 * Holds one required int in field 1, plus the unknown-field store.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CRequestUnionBattleCreateMsg1364")]
    public class CRequestUnionBattleCreateMsg1364 : IExtensible
    {
        private int _type;
        private IExtension extensionObject;
        
        /// <summary>
        /// TwosComplement uses a plain varint, so a small non-negative value takes one byte: type 3
        /// is written as 08 03.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="type", DataFormat=DataFormat.TwosComplement)]
        public int type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
