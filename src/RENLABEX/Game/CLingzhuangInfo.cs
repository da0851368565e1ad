namespace RENLABEX.Game
{
    /// <summary>
    /// One lingzhuang (equipment slot enhancement) by slot position: its main level, sub-level and hun level.
    /// </summary>
    public class CLingzhuangInfo
    {
        public int Id { get; set; }
        public int Position { get; set; }
        public int Level { get; set; }
        public int SubLevel { get; set; }
        public int HunLevel { get; set; }
    }
}
