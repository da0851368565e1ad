/*
 * Sends a single required int id in field 1.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CRequestOtherUnionInfoMsg1366")]
    public class CRequestOtherUnionInfoMsg1366 : IExtensible
    {
        private int _unionId;
        private IExtension extensionObject;
        
        /// <summary>
        /// Always written, even when 0; an id of 300 is written as 08 AC 02, because a varint holds
        /// seven bits per byte.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="unionId", DataFormat=DataFormat.TwosComplement)]
        public int unionId
        {
            get
            {
                return this._unionId;
            }
            set
            {
                this._unionId = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
