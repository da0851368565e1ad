/*
 * Plays level sound clips on a schedule. Start points TimeLine.DoPlay at Play, and FixedUpdate
 * advances TimeLine by the fixed step. The Schedule draws a delay from its Times list, accumulates
 * time until that delay is reached, and then invokes DoPlay. Play stops the last started clip
 * source and starts the next one picked from ClipSources. Both lists share ASelectList, which
 * picks indices in sequence, at random, or at random without repeats within a round.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RENLABEX
{
	public class SoundEventLevelClip : LiteExtra.ASoundEvent
	{
		public enum ESort
		{
			Sequence,

			Random,

			RandomNoRepeat
		}

		[Serializable]
		public class RandomRange
		{
			[Header("只有第一次随机？")]
			public bool OnlyFirst;

			public float Min;

			public float Max;

			private      float m_Value;

			private bool m_NotFirst;

			/// <summary>
			/// Without OnlyFirst, a new value in Min..Max is drawn on every read. With OnlyFirst,
			/// the first read draws the value and every later read returns it.
			/// </summary>
			public float Value
			{
				get
				{
					if (!m_NotFirst) {
						m_Value = UnityEngine.Random.Range(Min, Max);
					}

					if (OnlyFirst) m_NotFirst = true;

					return m_Value;
				}
			}
		}

		[Serializable]
		public abstract class ASelectList<TItem> where TItem : class
		{
			[Header("列表顺序方式")]
			public ESort Sort;

			[Header("列表")]
			public TItem[] Items;

			public const int INVALID_NEXT = -1;

			public int Next
			{
				get
				{
					// The selector is built once, on the first read, from the Sort and Items
					// length at that moment, so later changes to either are not picked up.
					if (m_SelectFunction == null) {
						var iCount = Items == null ? 0 : Items.Length;
						switch (Sort) {
							case ESort.Sequence:
								m_SelectFunction = new SelectFunctionSequence(iCount);
								break;

							case ESort.Random:
								m_SelectFunction = new SelectFunctionRandom(iCount);
								break;

							case ESort.RandomNoRepeat:
								m_SelectFunction = new SelectFunctionRandomNoRepeat(iCount);
								break;
							default:break;
						}
					}

					return m_SelectFunction == null ? INVALID_NEXT : m_SelectFunction.Next;
				}
			}

			public TItem Value
			{
				get
				{
					var iNext = Next;
					// When Items is null the count is 0 and Next is -1, so this returns null
					// before Items.Length is read.
					if (iNext < 0 || iNext >= Items.Length) return null;

					return Items[iNext];
				}
			}

			private ASelectFunction m_SelectFunction;

			protected void Visit(Action<TItem> _OnVisit)
			{
				if (Items == null || _OnVisit == null) return;

				for (int i = 0, l = Items.Length; i < l; i++) {
					_OnVisit(Items[i]);
				}
			}

			internal abstract class ASelectFunction
			{
				public readonly int Count;

				public ASelectFunction(int _Count)
				{
					Count = _Count;
				}

				public abstract int Next { get; }
			}

			internal class SelectFunctionSequence : ASelectFunction
			{
				public SelectFunctionSequence(int _Count) : base(_Count)
				{
				}

				public override int Next
				{
					get
					{
						if (Count <= 0) return INVALID_NEXT;

						// m_Current starts at -1, so with Count 3 the reads give 0, 1, 2, 0, and
						// so on.
						m_Current++;
						m_Current = m_Current % Count;

						return m_Current;
					}
				}

				private int m_Current = INVALID_NEXT;
			}

			internal class SelectFunctionRandom : ASelectFunction
			{
				public SelectFunctionRandom(int _Count) : base(_Count)
				{
				}

				public override int Next
				{
					get
					{
						if (Count <= 0) return INVALID_NEXT;

						return UnityEngine.Random.Range(0, Count);
					}
				}
			}

			internal class SelectFunctionRandomNoRepeat : ASelectFunction
			{
				public SelectFunctionRandomNoRepeat(int _Count) : base(_Count)
				{
				}

				private void TryReady()
				{
					// The list refills with 0..Count-1 only after every index has been taken. Each
					// round returns every index once in random order, but the first pick of a new
					// round may equal the last pick of the previous round.
					if (m_UnselectedIndexList.Count > 0) return;
					m_UnselectedIndexList.Clear();
					for (var i = 0; i < Count; i++) {
						m_UnselectedIndexList.Add(i);
					}
				}

				public override int Next
				{
					get
					{
						if (Count <= 0) return INVALID_NEXT;

						TryReady();

						var i         = UnityEngine.Random.Range(0, m_UnselectedIndexList.Count);
						var iSelected = m_UnselectedIndexList[i];
						m_UnselectedIndexList.RemoveAt(i);

						return iSelected;
					}
				}

				private IList<int> m_UnselectedIndexList = new List<int>();
			}
		}

		[Serializable]
		public class SelectListTime : ASelectList<RandomRange>
		{
		}

		[Header("目标音源列表")]
		public SelectListClip ClipSources;
		[Header("时间线")]
		public Schedule TimeLine;

		private void Start()
		{
			if (null != TimeLine) {
				TimeLine.DoPlay = Play;
			}
		}

		private void FixedUpdate()
		{
			if (null == TimeLine) {
				return;
			}

			TimeLine.Tick(Time.fixedDeltaTime);
		}

		[Serializable]
		public class Schedule
		{
			[Header("是否循环")]
			public bool Loop = true;

			[Header("循环次数")]
			public int LoopCount;

			[Header("时间选择队列")]
			public SelectListTime Times;

			public Action DoPlay;

			private float m_TimeElpased;

			private float m_TimeNext = INVALID_NEXT;

			private const float INVALID_NEXT = -1f;

			private int m_PlayCount;

			public void Tick(float _DeltaTime)
			{
				// Looping continues while LoopCount is 0 or less, which means no limit, or while
				// fewer than LoopCount plays have happened. Otherwise the else branch plays only
				// if nothing has played yet, so with Loop off the clip plays on the first tick.
				if (Loop && (LoopCount <= 0 || m_PlayCount < LoopCount)) {
					if (m_TimeNext == INVALID_NEXT) m_TimeNext = Next;
					if (m_TimeNext == INVALID_NEXT) return;

					m_TimeElpased += _DeltaTime;
					if (m_TimeElpased < m_TimeNext) return;

					// The overshoot carries over. With a 1.0 delay, elapsed 0.98 plus a 0.04 step
					// reaches 1.02, plays, and leaves 0.02 toward the next delay, which is drawn
					// on the next tick.
					m_TimeElpased -= m_TimeNext;
					m_TimeNext =  INVALID_NEXT;
					m_PlayCount++;
					if (null != DoPlay) DoPlay();
				}
				else {
					if (m_PlayCount <= 0) {
						m_PlayCount++;

						if (null != DoPlay) DoPlay();
					}
				}
			}

			private float Next
			{
				get
				{
					if (null == Times) return INVALID_NEXT;

					var oNextData = Times.Value;
					if (null == oNextData) return INVALID_NEXT;

					return oNextData.Value;
				}
			}
		}

		[Serializable]
		public class SelectListClip : ASelectList<SoundEventLevelClipSource>
		{
		}

		public void Play()
		{
			// The previous source is stopped even when no new clip can be picked; m_LastClipSource
			// then still refers to that stopped source.
			if (null != m_LastClipSource) {
				m_LastClipSource.Stop();
			}

			if (null == ClipSources) return;
			var oClipSource = ClipSources.Value;
			if (null == oClipSource) return;
			oClipSource.Play();
			m_LastClipSource = oClipSource;
		}

		private SoundEventLevelClipSource m_LastClipSource;
	}
}
