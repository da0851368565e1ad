// Stand-in of the game's servers: the role's template systems.
using System.Collections.Generic;

namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The level of each strengthen module (temp_strengthen's id) the role raised.</summary>
        public readonly Dictionary<int, int> TemplateLevels = new Dictionary<int, int>();
        /// <summary>Each devour function's module (temp_devour's id) with its experience, grade and failed advances, by function id.</summary>
        public readonly Dictionary<int, message.TempletSwallowInfo> TemplateDevours = new Dictionary<int, message.TempletSwallowInfo>();
    }
}
