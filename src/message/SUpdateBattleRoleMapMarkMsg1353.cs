/*
 * Sends a repeated list of BattleMapMarkInfo, the same element type the add-mark message sends, as
 * field 1.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SUpdateBattleRoleMapMarkMsg1353")]
    public class SUpdateBattleRoleMapMarkMsg1353 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Never null and cannot be replaced; callers fill it with Add or empty it with Clear, and
        /// an empty list encodes to nothing.
        /// </summary>
        private readonly List<BattleMapMarkInfo> _markInfo = new List<BattleMapMarkInfo>();
        
        [ProtoMember(1, Name="markInfo", DataFormat=DataFormat.Default)]
        public List<BattleMapMarkInfo> markInfo
        {
            get
            {
                return this._markInfo;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
