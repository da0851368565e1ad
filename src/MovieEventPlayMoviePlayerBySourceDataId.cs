/*
 * Spawn handler that MoviePlayer uses through MovieEventManager.Call. OnSpawn starts the spawned
 * object's MoviePlayer in MOVIE mode with no render texture, and returns false if either the
 * object or that component is missing.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;

using RENLABEX.Engine.Movie;
using RENLABEX.Engine;
using RENLABEX.Data;

public class MovieEventPlayMoviePlayerBySourceDataId : AMovieEventSpawnBySourceDataId<MovieEventPlayMoviePlayerBySourceDataId>
{
    public sealed override bool OnSpawn(GameObject _SpawnObject)
    {
        if (_SpawnObject == null)
            return false;

        MoviePlayer aMoviePlayer = (_SpawnObject.GetComponent(typeof(MoviePlayer)) as MoviePlayer);
        if (aMoviePlayer == null)
            return false;

        aMoviePlayer.Play(E_PlayType.MOVIE, null);
        return true;
    }
}
