// Stand-in of the PoolManager library (PathologicalGames): the registry of spawn pools.
namespace PathologicalGames
{
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
}
