/*
 * Sends a repeated list of BattleMapMarkInfo records as field 1, each written as its own
 * length-delimited entry.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="CAddBattleRoleMapMarkMsg1352")]
    public class CAddBattleRoleMapMarkMsg1352 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Read-only and created up front so it is never null; protobuf-net adds decoded entries to
        /// it, and an empty list writes nothing.
        /// </summary>
        private readonly List<BattleMapMarkInfo> _markRoles = new List<BattleMapMarkInfo>();
        
        [ProtoMember(1, Name="markRoles", DataFormat=DataFormat.Default)]
        public List<BattleMapMarkInfo> markRoles
        {
            get
            {
                return this._markRoles;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
