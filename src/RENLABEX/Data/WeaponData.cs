/*
 * Maps one row of the weaponbase table onto a WeaponData, with nested converters turning packed
 * strings into gender icon paths, star-level property gains, item costs and palette int arrays.
 * The substitution column, a list of int arrays, is turned into AvatarChangeData entries on the
 * first read of ltAvatarChangeData and cached. GetAvatarId starts from the first outlook value.
 * Depending on the change type, it takes either the last substitution reached at the given upgrade
 * level or the first one of a named type, then picks the male or female avatar by sex. The name
 * and description properties look their text up by id on every read.
 */
namespace RENLABEX.Data
{
	using LiteExtra;
	using System.Collections.Generic;
	using System;

	[CSVData( "weaponbase" , true )]
	[Serializable]
	public class WeaponData : LiteExtra.AData<WeaponData>
	{
		// 武器名字
		
		[ADataAttribute.ParamProperty("name")]public	int name_id = 0;
		
		// 武器介绍
		
		[ADataAttribute.ParamProperty("des_id")]public	int des_id = 0;
		
		// 觉醒后描述
		
		[ADataAttribute.ParamProperty("rpdes_id")]public	int rpdes_id = 0;
		
		// 武器等阶
		
		[ADataAttribute.ParamProperty("quality")]public	int quality = 0;

		// 图标
		[ADataAttribute.ParamProperty("icon_id")]
		[GenderPathIconConverty()]public	GenderPath icon_path;
		
		// 模型
		
		[ADataAttribute.ParamProperty("outlook")]
		[ConvertIntArry()]public	int[] outlook_param = null;
		
		// 职业
		
		[ADataAttribute.ParamProperty("profession")]public	int profession = 0;
		
		// 性别
		
		[ADataAttribute.ParamProperty("sex")]public	int sex = 0;
		
		// 排序
		
		[ADataAttribute.ParamProperty("sort_id")]public	int sort = 0;
		
		// 是否显示
		
		[ADataAttribute.ParamProperty("show_ornot")]public	int show_ornot = 0;
		
		// 提示
		
		[ADataAttribute.ParamProperty("tip_id")]public	int tip_id = 0;
		
		// 达到武器下一等阶时主武器额外需要的道具
		
		[ADataAttribute.ParamProperty("spend_waiguan")]
		[PropertyCostTagConverty()]public	PropertyCostTag[] mainCost = null;
		
		// 消耗的武魂
		
		[ADataAttribute.ParamProperty("spend_xing")]
		[ConvertIdAndIntValueGroup()]public	List<List<IdAndIntValue>> spend_xing = null;
		
		// 升级获得的属性
		
		[ADataAttribute.ParamProperty("prop2")]
		[PropertyTagConverty()]public	PropertyTag[] propertiesNew = null;
		
		// 升级花费属性
		
		[ADataAttribute.ParamProperty("spend_shuxing2")]
		[PropertyCostTagConverty()]public	PropertyCostTag[] propertiesCostNew = null;
		
		// 色带1
		
		[ADataAttribute.ParamProperty("pallette1_ID")]
		[ConvertToTheItem()]public	int[] pallette1_ID = null;
		
		// 色带2
		
		[ADataAttribute.ParamProperty("pallette2_ID")]
		[ConvertToTheItem()]public	int[] pallette2_ID = null;
		
		// 初始色调
		
		[ADataAttribute.ParamProperty("tone_initial")]
		[ConvertToTheItem()]public	int[] tone_initial = null;
		
		// 武器升级属性
		
		[ADataAttribute.ParamProperty("initial")]public	string initialProps;
		
		
		[ADataAttribute.ParamProperty("name_debug")]public	string sNameDebug = "";
		
		/// <summary>
		/// Not cached: each read asks CTools for the text of name_id, and des and rpdes below do
		/// the same with their own ids.
		/// </summary>
		public string wing_name
		{
			get{
				return CTools.GetTextByStrID(name_id);
			}
		}
		
		public string des
		{
			get{
				return CTools.GetTextByStrID(des_id);
			}
		}
		
		public string rpdes
		{
			get{
				return CTools.GetTextByStrID(rpdes_id);
			}
		}
		
		
		
		
		
		// 替换时机与形象
		
		[ADataAttribute.ParamProperty("substitution")]
		[ConvertIntArrayArray(',' , ':')]public	int[][] substitution;
		
		/// <summary>
		/// 主角培养替换模型
		/// </summary>
		List<AvatarChangeData> m_ltAvatarChangeData;
		/// <summary>
		/// 主角培养替换模型
		/// </summary>
		public List<AvatarChangeData> ltAvatarChangeData
		{
			get
			{
				// When substitution is null the conversion returns null, so nothing is cached and
				// the conversion runs again on each read.
				if( null == m_ltAvatarChangeData )
				{
					m_ltAvatarChangeData = ConvertListAvatarChangeData();
				}
				
				return m_ltAvatarChangeData;
			}
		}
		/// <summary>
		/// 转换,获取所有和武器相关的替换配置数据
		/// </summary>
		public List<AvatarChangeData> ConvertListAvatarChangeData()
		{
			// Returns null when there is no substitution data, and an empty list when there is
			// data but no row carries all four values.
			List<AvatarChangeData> ltAvatarChangeData = null;
			
			if( null != substitution )
			{
				ltAvatarChangeData = new List<AvatarChangeData>();
				
				for (int i = 0; i < substitution.Length; i++)
				{
					int[] curItem = substitution[i];
					
					// 切换等级，切换类型，男性avatar，女性avatar
					if (null != curItem && 4 <= curItem.Length)
					{
						// Rows with fewer than four values are skipped and values past the fourth
						// are ignored. Row order is kept, which the backward scan in GetAvatarId
						// relies on.
						AvatarChangeData  _AvatarChangeData = new AvatarChangeData();
						
						_AvatarChangeData.nChangeLevel = curItem [0];
						// The int is cast straight to the enum, so a number with no named member
						// is stored as is.
						_AvatarChangeData.nChangeType = (E_AvatarChangeType)curItem [1] ;
						_AvatarChangeData.nMaleAvatarId = curItem [2];
						_AvatarChangeData.nFemaleAvatarId = curItem [3];
						
						ltAvatarChangeData.Add( _AvatarChangeData );
					}
				}
			}
			
			return ltAvatarChangeData;
		}
		
		/// <summary>
		/// 获取当前avatarId
		/// </summary>
		public int GetAvatarId ( E_Sex eSex , int nUpgradeLevel , E_AvatarChangeType _avatarChangeType = E_AvatarChangeType.Currrent )
		{
			// 0 stays the result when outlook has no values and no substitution applies.
			int nAvatarId = 0;
			
			if( null != outlook_param && 1 <= outlook_param.Length )
			{
				nAvatarId = outlook_param[0]; 
			}
			
			// None skips substitution entirely and returns the outlook value.
			if( E_AvatarChangeType.None != _avatarChangeType && null != ltAvatarChangeData )
			{
				if( E_AvatarChangeType.Currrent == _avatarChangeType )
				{
					// Scans from the last row back and takes the first row whose level is reached.
					// With rows at levels 0, 5 and 10 and nUpgradeLevel 7, row 10 is passed over
					// and row 5 is chosen. If no row is reached, the outlook value stays.
					for (int i = ltAvatarChangeData.Count - 1 ; 0 <= i ; i--)
					{
						AvatarChangeData curItem = ltAvatarChangeData[i];
						
						if( curItem.nChangeLevel <= nUpgradeLevel )
						{
							// Any sex other than E_Sex_Boy gets the female avatar.
							nAvatarId = E_Sex.E_Sex_Boy == eSex ? curItem.nMaleAvatarId : curItem.nFemaleAvatarId;							
							break;
						}
					}
				}
				else
				{
					// Find returns the first row of the requested type; when none exists the
					// outlook value stays.
					AvatarChangeData  _AvatarChangeData = ltAvatarChangeData.Find( p => p.nChangeType == _avatarChangeType );
						
					if( null != _AvatarChangeData )
					{
						nAvatarId = E_Sex.E_Sex_Boy == eSex ? _AvatarChangeData.nMaleAvatarId : _AvatarChangeData.nFemaleAvatarId;
					}
				}
			}
			return nAvatarId;
		}

		/// <summary>
		/// Reads "male,female" icon ids and resolves each to a source path. A single id such as
		/// "120" is used for both sexes, and ids past the second are ignored. A non-numeric id
		/// makes int.Parse throw, and an empty or non-string value leaves the result null.
		/// </summary>
		public class GenderPathIconConverty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// 转换
			/// </summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				string[] arrString = ( _Val as string ).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				
				if( 1 <= arrString.Length )
				{
					int nIconMale = int.Parse(arrString[0]);
					int nIconFemale = 1 == arrString.Length ? nIconMale : int.Parse(arrString[1]) ;
					
					_Obj = new GenderPath() { boyPath = SourceData.GetSourcePath( nIconMale ) ,
					girlPath = SourceData.GetSourcePath( nIconFemale ) };
				}
			}
		}
		
		/// <summary>
		/// Same id parsing as the icon converter, but each id is looked up in AvatarData and the
		/// path of its first ltGameMenuHigh entry is used. An id that is not found leaves that path
		/// unset, while the GenderPath is still returned.
		/// </summary>
		public class GenderPathAvatarConverty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// 转换
			/// </summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				string[] arrString = ( _Val as string ).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				
				if( 1 <= arrString.Length )
				{
					int nIconMale = int.Parse(arrString[0]);
					int nIconFemale = 1 == arrString.Length ? nIconMale : int.Parse(arrString[1]) ;
					
					GenderPath kGenderPath = new GenderPath();
					
					AvatarData kAvatarData = null;
					
					if( AvatarData.Dict.TryGetValue( nIconMale , out kAvatarData ) )
					{
						kGenderPath.boyPath = kAvatarData.ltGameMenuHigh[0].SourcePath;
					}
					
					if( AvatarData.Dict.TryGetValue( nIconFemale , out kAvatarData ) )
					{
						kGenderPath.girlPath = kAvatarData.ltGameMenuHigh[0].SourcePath;
					}
					
					_Obj = kGenderPath;
				}
			}
		}
		
		/// <summary>
		/// Reads comma-separated "star:propertyId:value" triples; for example, "1:101:50,2:102:80"
		/// gives two tags for stars 1 and 2. The array has one slot per comma entry, and an entry
		/// without exactly three parts leaves its slot null, so callers must expect null elements.
		/// </summary>
		public class PropertyTagConverty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// 转换
			/// </summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				
				string[] arrString = ( _Val as string ).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				
				PropertyTag[] PropertiesArray = new PropertyTag[ arrString.Length ];
				
				for (int i = 0; i < arrString.Length; i++)
				{
					string [] arrStr = arrString[i].Split(":".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
					
					if(arrStr.Length == 3)
					{
						PropertiesArray[i] = new PropertyTag();
						
						PropertiesArray[i].starLevel = int.Parse(arrStr[0]);
						
						int nPropertyData_id = int.Parse(arrStr[1]);
						
						// An unknown property id leaves property null, while starLevel and value
						// are still set.
						PropertyData.Dict.TryGetValue( nPropertyData_id , out PropertiesArray[i].property );
						
						PropertiesArray[i].value = int.Parse(arrStr[2]);
					}
				}
				
				_Obj = PropertiesArray;
			}
		}
		
		
		/// <summary>
		/// Reads comma-separated "itemId:count" pairs. As with property tags, an entry without
		/// exactly two parts leaves a null slot, and an unknown item id leaves itemBase null with
		/// count still set.
		/// </summary>
		public class PropertyCostTagConverty : ADataAttribute.AConvertProperty
		{
			/// <summary>
			/// 转换
			/// </summary>
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				if( _Val is string == false ) return;
				
				
				string[] arrString = ( _Val as string ).Split( ",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				
				PropertyCostTag[] PropertiesArray = new PropertyCostTag[ arrString.Length ];
				
				for (int i = 0; i < arrString.Length; i++)
				{
					string [] arrStr = arrString[i].Split(":".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
					
					if(arrStr.Length == 2)
					{
						PropertiesArray[i] = new PropertyCostTag();
						
						int nItemBase_id = int.Parse(arrStr[0]);
						
						ItemBaseData.Dict.TryGetValue( nItemBase_id , out PropertiesArray[i].itemBase );
						
						PropertiesArray[i].count = int.Parse(arrStr[1]);
					}
				}
				
				_Obj = PropertiesArray;
			}
		}
		
		/// <summary>
		/// Turns a comma-separated list into an int array with one slot per non-empty entry. A
		/// non-numeric entry becomes 0, and an empty list gives null instead of an empty array.
		/// </summary>
		public class ConvertToTheItem : ADataAttribute.AConvertProperty
		{
			public override void To( object _Val , out object _Obj )
			{
				_Obj = null;
				string[] arr = (_Val as string).Split(",".ToCharArray() , System.StringSplitOptions.RemoveEmptyEntries );
				if(arr.Length == 0) 
					return;
				
				int[] Pallette = new int[arr.Length];
				for (int i = 0; i < arr.Length; i++)
				{
					int.TryParse(arr[i], out Pallette[i]);
				}
				
				_Obj = Pallette;
			}
		}
		
		
		
	}
}
