/*
 * Protobuf-net contract with a required result flag and an optional nested TeamInfo.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"SCreateTeamResultMsg53")]
	public class SCreateTeamResultMsg53 : IExtensible {
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result {
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// teamInfo starts as null, and a null member is not written, so a reader gets null when it
		/// was not set. Nothing here ties teamInfo to result being true.
		/// </summary>
		private TeamInfo _teamInfo = null;
		[ProtoMember(2, IsRequired = false, Name=@"teamInfo", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public TeamInfo teamInfo {
			get { return _teamInfo; }
			set { _teamInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
