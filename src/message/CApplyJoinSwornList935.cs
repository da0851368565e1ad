/*
 * Describes three protobuf-net contracts: an empty request message, a reply carrying a result code
 * and a repeated list of entries, and the entry type pairing a nested role summary with an integer
 * state. The reply embeds each entry as a length-delimited sub-message under tag 2, and each entry
 * embeds its role summary the same way under tag 1.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"CApplyJoinSwornList935")]
	public partial class CApplyJoinSwornList935 : IExtensible
	{
		public CApplyJoinSwornList935() {}
		/// <summary>
		/// With no declared members, serialising this type emits only fields kept in the extension
		/// store, which stays empty unless a read met unknown tags.
		/// </summary>
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"SSendApplyJoinSwornList936")]
	public partial class SSendApplyJoinSwornList936 : IExtensible
	{
		public SSendApplyJoinSwornList936() {}
		
		private int _resultCode;
		[ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		/// <summary>
		/// Getter-only list: add entries to it, because it cannot be replaced.
		/// </summary>
		private readonly List<ApplyJoinSwornMemberInfo> _applyJoinSwornlist = new List<ApplyJoinSwornMemberInfo>();
		[ProtoMember(2, Name = @"applyJoinSwornlist", DataFormat = DataFormat.Default)]
		public List<ApplyJoinSwornMemberInfo> applyJoinSwornlist
		{
			get { return _applyJoinSwornlist; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[Serializable]
	[ProtoContract(Name = @"ApplyJoinSwornMemberInfo")]
	public partial class ApplyJoinSwornMemberInfo : IExtensible
	{
		public ApplyJoinSwornMemberInfo() {}
		
		/// <summary>
		/// Starts null until it is assigned or filled in by deserialisation.
		/// </summary>
		private global::message.RoleSimpleInfo _roleSimpleInfo;
		[ProtoMember(1, IsRequired = true, Name = @"roleSimpleInfo", DataFormat = DataFormat.Default)]
		public global::message.RoleSimpleInfo roleSimpleInfo
		{
			get { return _roleSimpleInfo; }
			set { _roleSimpleInfo = value; }
		}
		private int _state;
		[ProtoMember(2, IsRequired = true, Name = @"state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
