/*
 * Runs a state machine that holds one state per region: a default region with id -1 built in the
 * constructor, plus numbered regions added at run time. ChangeState routes a state and its
 * parameters to a region by id. Each Update ticks the default region first, then the numbered
 * regions in the order they were added. Disabling exits every region's state and drops the cache.
 * The data object stays for the component's whole life.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RENLABEX.Game
{
    /// <summary>
    /// State machine with a default region and any number of numbered regions, each running one
    /// state, plus named cached state instances and a shared data store.
    /// </summary>
    public class StateMechComponent : ComponentBase
    {
        /// <summary>
        /// Created once with SetMech(this) and never removed. ClearRegion only exits its state,
        /// then attaches the mech again so the region stays usable.
        /// </summary>
        private StatesRegion _defaultRegion;
        /// <summary>
        /// Counter behind RegionId, reset only by ClearRegion. Because RemoveRegion leaves it
        /// alone, a removed id is not handed out again until the next clear.
        /// </summary>
        private int _regionId = 0;
        /// <summary>
        /// Each read increments, so region ids start at 1 and never clash with the default region's
        /// -1.
        /// </summary>
        private int RegionId
        {
            get
            {
                return ++_regionId;
            }
        }

        /// <summary>
        /// Stays null until the first AddRegion, so every reader checks for null first. A null
        /// entry throws "Region List Error!" rather than being skipped.
        /// </summary>
        private List<StatesRegion> _regions;

        /// <summary>
        /// Created lazily by CacheState and set back to null once it becomes empty.
        /// </summary>
        private Dictionary<string, StateBase> _statesCached;

        /// <summary>
        /// Built once in the constructor and exposed through Data. Neither OnDisable nor
        /// ClearRegion replaces it.
        /// </summary>
        private CGameMaster.CGameData _date;

        public StateMechComponent(CActor actor) : base(actor)
        {
            _defaultRegion = new StatesRegion(-1);
            _defaultRegion.SetMech(this);

            _date = new CGameMaster.CGameData();
        }

        public override int GetLevel()
        {
            return -1;
        }

        public override ComponentType GetComponentType()
        {
            return ComponentType.StateMech;
        }

        public override void OnDisable()
        {
            base.OnDisable();

            // Leaves the default region with no state but still bound to this mech, so ChangeState
            // works again afterwards.
            ClearRegion();
            ClearStatesCached();
        }

        /// <summary>
        /// An unknown region id silently does nothing.
        /// </summary>
        public void ChangeState(StateBase state, int regionId = -1, params object[] pars)
        {
            StatesRegion region = null;
            if (regionId == -1)
            {
                region = _defaultRegion;
            }
            else
            {
                // Returns null for an id that was never added or was already removed, which the
                // null check below absorbs.
                region = GetRegionById(regionId);
            }

            if (region != null)
            {
                region.ChangeState(state, pars);
            }
        }

        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            if (_defaultRegion != null)
            {
                _defaultRegion.Update();
            }

            if (_regions != null)
            {
                // Indexing by count means a region added by a state during its own update is
                // ticked in the same frame.
                for (int i = 0; i < _regions.Count; i++)
                {
                    if (_regions[i] == null)
                    {
                        throw new Exception("Region List Error!");
                    }
                    _regions[i].Update();
                }
            }
        }

        private StatesRegion GetRegionById(int regionId)
        {
            if (regionId == -1)
            {
                return _defaultRegion;
            }
            if (_regions != null)
            {
                for (int i = 0; i < _regions.Count; i++)
                {
                    if (_regions[i] == null)
                    {
                        throw new Exception("Region List Error!");
                    }
                    if (_regions[i].Id == regionId)
                    {
                        return _regions[i];
                    }
                }
            }
            return null;
        }

        public int AddRegion()
        {
            // Reading the property advances the counter. The first call returns 1 and the second
            // returns 2; if region 1 is then removed, the next call still returns 3.
            int id = RegionId;
            StatesRegion region = new StatesRegion(id);
            region.SetMech(this);
            if (_regions == null)
            {
                _regions = new List<StatesRegion>();
            }
            _regions.Add(region);
            return id;
        }

        public void RemoveRegion(int id)
        {
            if (_regions == null)
            {
                return;
            }
            for (int i = 0; i < _regions.Count; i++)
            {
                if (_regions[i] == null)
                {
                    throw new Exception("Region List Error!");
                }
                if (_regions[i].Id == id)
                {
                    // The state is exited while the region still has its mech, so exit code can
                    // reach this component. Removing at index i is safe only because the method
                    // returns straight after.
                    _regions[i].ChangeState(null);
                    _regions[i].SetMech(null);
                    _regions.RemoveAt(i);
                    return;
                }
            }
        }

        public void ClearRegion()
        {
            if (_regions != null)
            {
                // Walking backwards exits the most recently added region's state first.
                for (int i = _regions.Count - 1; i >= 0; i--)
                {
                    if (_regions[i] == null)
                    {
                        throw new Exception("Region List Error!");
                    }
                    _regions[i].SetMech(null);
                    // Mech is cleared before ChangeState here, so exiting states see a region
                    // without a mech, unlike RemoveRegion.
                    _regions[i].ChangeState(null);
                }
                _regions.Clear();
            }

            // Ids restart at 1 after clearing.
            _regionId = 0;

            if (_defaultRegion != null)
            {
                _defaultRegion.SetMech(null);
                // Exits the state with the mech detached, then reattaches it below.
                _defaultRegion.ChangeState(null);
                _defaultRegion.SetMech(this);
            }
        }

        public void CacheState(string name, StateBase state)
        {
            if (_statesCached == null)
            {
                _statesCached = new Dictionary<string, StateBase>();
            }
            // The indexer replaces an existing entry with the same name instead of throwing.
            _statesCached[name] = state;
        }

        public StateBase GetStateCached(string name)
        {
            if (_statesCached == null)
            {
                return null;
            }
            // A missing name yields null, so callers must handle null the same way as for an empty
            // cache.
            if (!_statesCached.ContainsKey(name))
            {
                return null;
            }
            return _statesCached[name];
        }

        /// <summary>
        /// The dictionary is dropped when empty; GetStateCached returns null in that case.
        /// </summary>
        public void RemoveState(string name)
        {
            if (_statesCached == null)
            {
                return;
            }
            // Removing a name that is not cached does nothing. The dictionary is dropped only when
            // this removal empties it.
            _statesCached.Remove(name);
            if (_statesCached.Count == 0)
            {
                _statesCached = null;
            }
        }

        public void ClearStatesCached()
        {
            if (_statesCached == null)
            {
                return;
            }
            _statesCached.Clear();
            // Set to null so the cache is built again on the next CacheState.
            _statesCached = null;
        }

        public CGameMaster.CGameData Data
        {
            get
            {
                return _date;
            }
        }
    }
}
