/*
 * Declares protobuf-net contracts for a set of message exchanges: several empty request types,
 * small types carrying a type, level, code, state or result, SResponseSeizeFlagActMsg2776 with
 * four required status fields, and SResponseSeizeFlagPointList2784 with a list of
 * SeizeFlagRankInfo plus one optional SeizeFlagRankInfo. Every type keeps an extension object, so
 * unknown tags survive a round trip. The types hold no logic, and their wire layout comes entirely
 * from tag numbers and DataFormat, so senders and receivers must agree on both.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace message
{
	/// <summary>
	/// No members, so the serialized body is empty.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CStartSignSeizeFlagMsg2772")]
	public class CStartSignSeizeFlagMsg2772 : ProtoBuf.IExtensible
	{
		public CStartSignSeizeFlagMsg2772() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SStartSignSeizeFlagResultMsg2773")]
	public class SStartSignSeizeFlagResultMsg2773 : ProtoBuf.IExtensible
	{
		public SStartSignSeizeFlagResultMsg2773() {}
		
		private bool _result;
		/// <summary>
		/// A bool with DataFormat Default goes out as a varint of 0 or 1; being required, false is
		/// still written as tag 1 followed by a zero byte.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		private int _beginPlayTime;
		/// <summary>
		/// Required int varint; this contract gives beginPlayTime no unit.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"beginPlayTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int beginPlayTime
		{
			get { return _beginPlayTime; }
			set { _beginPlayTime = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CAutoSeizeFlagOperateMsg2774")]
	public class CAutoSeizeFlagOperateMsg2774 : ProtoBuf.IExtensible
	{
		public CAutoSeizeFlagOperateMsg2774() {}
		
		private int _type;
		/// <summary>
		/// type is a bare int with no set of allowed values defined here, so any int decodes,
		/// though a negative one takes ten bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestSeizeFlagActMsg2775")]
	public class CRequestSeizeFlagActMsg2775 : ProtoBuf.IExtensible
	{
		public CRequestSeizeFlagActMsg2775() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseSeizeFlagActMsg2776")]
	public class SResponseSeizeFlagActMsg2776 : ProtoBuf.IExtensible
	{
		public SResponseSeizeFlagActMsg2776() {}
		
		private int _actState;
		/// <summary>
		/// All four members are required, so every reply carries actState, lastTime,
		/// isShowAutoButton and isSign even when they are 0 or false.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"actState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int actState
		{
			get { return _actState; }
			set { _actState = value; }
		}
		private int _lastTime;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int lastTime
		{
			get { return _lastTime; }
			set { _lastTime = value; }
		}
		private int _isShowAutoButton;
		/// <summary>
		/// isShowAutoButton is an int, not a bool, so values other than 0 and 1 pass through
		/// unchanged.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isShowAutoButton", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int isShowAutoButton
		{
			get { return _isShowAutoButton; }
			set { _isShowAutoButton = value; }
		}
		private bool _isSign;
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isSign", DataFormat = ProtoBuf.DataFormat.Default)]
		public bool isSign
		{
			get { return _isSign; }
			set { _isSign = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// SSendSeizeFlagBattleMsg2777 and CEnterSeizeFlagWorldMsg2778 both have empty bodies; only the
	/// chosen type carries meaning.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SSendSeizeFlagBattleMsg2777")]
	public class SSendSeizeFlagBattleMsg2777 : ProtoBuf.IExtensible
	{
		public SSendSeizeFlagBattleMsg2777() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CEnterSeizeFlagWorldMsg2778")]
	public class CEnterSeizeFlagWorldMsg2778 : ProtoBuf.IExtensible
	{
		public CEnterSeizeFlagWorldMsg2778() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CTombOrderBuyLevelMsg2779")]
	public class CTombOrderBuyLevelMsg2779 : ProtoBuf.IExtensible
	{
		public CTombOrderBuyLevelMsg2779() {}
		
		private int _level;
		/// <summary>
		/// level and type are both required, so a level of 0 is still sent explicitly.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _type;
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"STombOrderBuyLevelResultMsg2780")]
	public class STombOrderBuyLevelResultMsg2780 : ProtoBuf.IExtensible
	{
		public STombOrderBuyLevelResultMsg2780() {}
		
		private int _code;
		/// <summary>
		/// code here is an int varint, unlike the string code fields in the recruit messages, so
		/// the two are encoded differently despite the shared name.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int code
		{
			get { return _code; }
			set { _code = value; }
		}
		private int _type;
		/// <summary>
		/// Required int under tag 2, sent next to code.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Empty body; the reply type below carries a single required state.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CGetAutoSeizeFlagBattleStateMsg2781")]
	public class CGetAutoSeizeFlagBattleStateMsg2781 : ProtoBuf.IExtensible
	{
		public CGetAutoSeizeFlagBattleStateMsg2781() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SGetAutoSeizeFlagBattleStateResult2782")]
	public class SGetAutoSeizeFlagBattleStateResult2782 : ProtoBuf.IExtensible
	{
		public SGetAutoSeizeFlagBattleStateResult2782() {}
		
		private int _state;
		/// <summary>
		/// Any int passes through; this contract defines no state values.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	/// <summary>
	/// Empty body, like the other request types without fields.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"CRequestSeizeFlagPointList2783")]
	public class CRequestSeizeFlagPointList2783 : ProtoBuf.IExtensible
	{
		public CRequestSeizeFlagPointList2783() {}
		
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, ProtoBuf.ProtoContract(Name=@"SResponseSeizeFlagPointList2784")]
	public class SResponseSeizeFlagPointList2784 : ProtoBuf.IExtensible
	{
		public SResponseSeizeFlagPointList2784() {}
		
		/// <summary>
		/// Filled in place on decode, so the list keeps the wire order of the SeizeFlagRankInfo
		/// records and is empty, never null, when no tag-1 records arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SeizeFlagRankInfo> _rankListInfos = new global::System.Collections.Generic.List<SeizeFlagRankInfo>();
		[ProtoBuf.ProtoMember(1, Name=@"rankListInfos", DataFormat = ProtoBuf.DataFormat.Default)]
		public List<SeizeFlagRankInfo> rankListInfos
		{
			get { return _rankListInfos; }
		}
			
		/// <summary>
		/// myself is optional with a null default: when it is null nothing is written for tag 2,
		/// and a reply without tag 2 leaves it null, so readers must check for null before using
		/// it.
		/// </summary>
		private SeizeFlagRankInfo _myself = default(SeizeFlagRankInfo);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue((string)null)]
		public SeizeFlagRankInfo myself
		{
			get { return _myself; }
			set { _myself = value; }
		}
		private ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
