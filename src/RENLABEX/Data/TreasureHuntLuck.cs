/*
 * Holds one row of the "treasure_hunt_luck" table: name and description text ids, a picture id, a
 * type and two generic parameters. Name and Des turn the ids into text through CTools.
 */
namespace RENLABEX.Data
{
    using LiteExtra;

    [CSVData("treasure_hunt_luck")]
    public class TreasureHuntLuck : AData<TreasureHuntLuck>
    {
        [ADataAttribute.ParamProperty("name")]
        public int name_id;
        [ADataAttribute.ParamProperty("des")]
        public int des_id;
        [ADataAttribute.ParamProperty("pic")]
        public int pic;
        [ADataAttribute.ParamProperty("type")]
        public int type;
        [ADataAttribute.ParamProperty("para1")]
        public int para1;
        [ADataAttribute.ParamProperty("para2")]
        public int para2;

        /// <summary>
        /// The text is looked up again on each read and is not cached.
        /// </summary>
        public string Name =>
            CTools.GetTextByStrID(this.name_id);

        public string Des =>
            CTools.GetTextByStrID(this.des_id);
    }
}
