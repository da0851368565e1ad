/*
 * Spawn handler that MoviePlayer uses through MovieEventManager.Call. OnSpawn plays the
 * AudioClipPlayer on the spawned object and returns true, or returns false when the object or that
 * component is missing.
 */
using UnityEngine;
using LiteCommon;
using LiteExtra;

using RENLABEX.Engine.Movie;
using RENLABEX.Engine;
using RENLABEX.Data;

public class MovieEventPlayAudioClipPlayerBySourceDataId : AMovieEventSpawnBySourceDataId<MovieEventPlayAudioClipPlayerBySourceDataId>
{
    public sealed override bool OnSpawn(GameObject _SpawnObject)
    {
        if (_SpawnObject == null)
            return false;

        AudioClipPlayer aAudioClipPlayer = (_SpawnObject.GetComponent(typeof(AudioClipPlayer)) as AudioClipPlayer);
        if (aAudioClipPlayer == null)
            return false;

        aAudioClipPlayer.Play();
        return true;
    }
}
