/*
 * Stores fight property values keyed by the integer value of a property type, and raises per-type
 * change callbacks when a stored value changes. The indexer carries all reads and writes. A read
 * of an absent type returns -1E+09. A write records the old value (or -1E+09 if the type is new),
 * stores the new value, and notifies listeners only if a callback holder exists for that type and
 * the value actually differs. AddPropertyFightChangeCB creates callback holders on demand.
 * ClearProps keeps them, and only Release drops them.
 */
using System;
using System.Collections.Generic;

namespace RENLABEX.Game
{
	public class CPropertyFightMechanism
	{
		/// <summary>
		/// Wraps a multicast delegate so that += and -= change the callback list inside the holder
		/// and hand back that same instance, letting the dictionary keep pointing at one object per
		/// type.
		/// </summary>
		public class EventPropertyFightChange
		{
			private event DelegatePropertyFightChange m_evtCallBack;

			public static EventPropertyFightChange operator +(EventPropertyFightChange _Evt, DelegatePropertyFightChange _cb)
			{
				_Evt.m_evtCallBack = (DelegatePropertyFightChange)Delegate.Combine(_Evt.m_evtCallBack, _cb);
				return _Evt;
			}

			public static EventPropertyFightChange operator -(EventPropertyFightChange _Evt, DelegatePropertyFightChange _cb)
			{
				_Evt.m_evtCallBack = (DelegatePropertyFightChange)Delegate.Remove(_Evt.m_evtCallBack, _cb);
				return _Evt;
			}

			/// <summary>
			/// Does nothing once every callback has been removed, because Delegate.Remove yields
			/// null when the list becomes empty.
			/// </summary>
			public void Invoke(float fOld, float fNew)
			{
				if (this.m_evtCallBack != null)
				{
					this.m_evtCallBack(fOld, fNew);
				}
			}
		}

		public delegate void DelegatePropertyFightChange(float fOld, float fNew);

		/// <summary>
		/// Several members share a value with an earlier one (hpMax, HEALTH_MAX and E_MAXHP all
		/// equal E_Health, which is 2), so they address the same stored slot. Explicit values
		/// restart the count, so E_Speed = 101 makes E_AttackMinAdd 102.
		/// </summary>
		public enum TPropertyType
		{
			E_Attack = 1,
			E_Health,
			E_AttackAddition,
			E_ShieldMax,
			E_Armor,
			E_Defense,
			E_HitAbility,
			E_HitResist,
			E_CritAbility,
			E_CritResist,
			E_SabotageAbility,
			E_SabotageResist,
			E_DoubleAbility,
			E_DoubleResist,
			E_StrenthAttackMax,
			E_Speed = 101,
			E_AttackMinAdd,
			E_AttackMaxAdd,
			E_CritDamage,
			E_CritDamageRelief,
			E_SabotageDamage,
			E_SabotageDamage_relief,
			E_EffectDamage,
			E_EffectDamage_relief,
			E_ElementAbility,
			E_ElementResist,
			E_BreakdownAbility,
			E_BreakdownResist,
			E_EarthDamage,
			E_WaterDamage,
			E_FireDamage,
			E_WindDamage,
			E_PoisonDamage,
			E_RideSpeed = 121,
			E_AtkSpeed = 402,
			E_CDLeft,
			E_PublicCDLeft,
			E_MaxEnergy = 419,
			E_BEARLOAD = 601,
			E_Knowledge = 606,
			E_EyePower,
			E_MountWeight,
			E_CantMove = 702,
			E_CantUseJobSkill = 703,
			E_CantBeSelect = 706,
			E_CantEatSnack = 711,
			E_Fear = 715,
			E_Chaos,
			E_DeathSneak = 719,
			E_ExpPlusInt = 801,
			E_ExpPlusPercent,
			E_ReikiPlusPercent = 807,
			E_CurrHealth = 901,
			E_CurShield,
			E_CurAttackTemp,
			E_CurEnergy,
			E_Vitality = 1001,
			E_Physical,
			E_MurderousLook,
			E_SoulEnergeMax = 1105,
			E_SoulEnerge,
			EnumPropertyPhysicalMax = 1107,
			EnumPropertyStaminaMax = E_Physical,
			PROPERTY_FIGHT_PHYSICAL_MAX = E_Physical,
			ePropertyTypeAd = 1110,
			ePropertyTypeHitPercent = 1111,
			Freeze = 1112,
			WuJiaShouHuHpMax = 1113,
			hpMax = E_Health,
			currentEnergy = E_CurEnergy,
			CurEndure = 1116,
			PHYATK = 1117,
			CUR_HP = E_CurrHealth,
			HP = E_CurrHealth,
			tPropertyMaxPhysical = E_Physical,
			tPropertyVitality = 1121,
			HpValue = E_CurrHealth,
			EnergyValue = E_CurEnergy,
			EnergyMax = E_MaxEnergy,
			ShieldValue = E_CurShield,
			TempAttack = E_CurAttackTemp,
			POWER = 1127,
			MIN_ATTACK = E_AttackMinAdd,
			MAX_ATTACK = E_AttackMaxAdd,
			SOLDIER_COUNT = 1130,
			HpCur = E_CurrHealth,
			eMax = 1132,
			ePer = 1133,
			iGuard = E_CurShield,
			MaxiGuard = E_ShieldMax,
			E_MAXHP = E_Health,
			E_SHIELD = E_CurShield,
			TERMINAL_EXPOSURE_VALUE = E_BEARLOAD,
			HEALTH_MAX = E_Health,
			HEALTH_CURR = E_CurrHealth,
			eDeathSneak = E_DeathSneak,
			CurrHP = E_CurrHealth,
			CurrMP = E_CurEnergy,
			MaxMP = E_MaxEnergy,
			MaxPhysicalAttack = 1145,
			PhysicalDefense = 1146,
			MagicalDefense = 1147,
			MaxMagicalAttack = 1148,
		}

		/// <summary>
		/// Keys are the enum values cast to int, so aliased members read and write one shared
		/// entry.
		/// </summary>
		private Dictionary<int, float> m_dicProperty = new Dictionary<int, float>();

		private Dictionary<int, EventPropertyFightChange> m_dicEvent = new Dictionary<int, EventPropertyFightChange>();

		public float this[TPropertyType eType]
		{
			get
			{
				if (m_dicProperty.ContainsKey((int)eType))
				{
					return m_dicProperty[(int)eType];
				}
				// -1E+09 marks an absent property; IsHaveProperty tells it apart from a value
				// actually stored.
				return -1E+09f;
			}
			set
			{
				// Old value reported for a first write, so writing 50 to a new type notifies
				// listeners with (-1E+09, 50).
				float num = -1E+09f;
				if (m_dicProperty.ContainsKey((int)eType))
				{
					num = this[eType];
					m_dicProperty[(int)eType] = value;
				}
				else
				{
					m_dicProperty.Add((int)eType, value);
				}
				// Writing the value already stored raises no notification.
				if (m_dicEvent.ContainsKey((int)eType) && num != value)
				{
					m_dicEvent[(int)eType].Invoke(num, value);
				}
			}
		}

		/// <summary>
		/// Keeps callback registrations, so after clearing, the next write of each type reports
		/// -1E+09 as the old value.
		/// </summary>
		public void ClearProps()
		{
			m_dicProperty.Clear();
		}

		public void Release()
		{
			m_dicProperty.Clear();
			m_dicEvent.Clear();
		}

		public bool IsHaveProperty(TPropertyType eType)
		{
			return m_dicProperty.ContainsKey((int)eType);
		}

		public void AddPropertyFightChangeCB(TPropertyType eType, DelegatePropertyFightChange cb)
		{
			if (!m_dicEvent.ContainsKey((int)eType))
			{
				EventPropertyFightChange value = new EventPropertyFightChange();
				m_dicEvent.Add((int)eType, value);
			}
			// The operator mutates and returns the same holder, and the assignment stores it back
			// under the same key.
			m_dicEvent[(int)eType] += cb;
		}

		public void DelPropertyFightChangeCB(TPropertyType eType, DelegatePropertyFightChange cb)
		{
			if (m_dicEvent.ContainsKey((int)eType))
			{
				// The holder stays in the dictionary even after its last callback is removed.
				m_dicEvent[(int)eType] -= cb;
			}
		}
	}
}
