// Stand-in of the game's servers: dungeons (the client's instances). The groups of worldcopygroup and their difficulties
// (worldcopy rows) are open by the role's level; entering one (CStartMatchInstanceMsg412, alone) sends the role to the
// dungeon's world (BChangeSceneMsg93), where it finds the dungeon running (BEnterInstanceMsg421); quitting
// (CQuitInstanceMsg424) brings it back to the world's entry.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>What the role finds in the map it appears in.</summary>
        void InMap()
        {
            ShowNpcs();
            ShowCarts();
            ShowMonsters();
            ShowFight();
            OnDemonTowerFloor();
            InUnionInstance();
            InUnionInvade();
            if (Role.InstanceId != 0)
            {
                Dictionary<string, string> row = Tables.Row("worldcopy", Role.InstanceId);
                var enter = new BEnterInstanceMsg421();
                enter.instanceId = Role.InstanceId;
                // Doing (E_InstanceStateType), a dungeon of one (E_InstanceType.ESingle); max_time is in seconds.
                enter.state = 1;
                enter.type = 4;
                enter.remainTime = Tables.Int(row, "max_time") * 1000;
                Send(421, enter);
            }
        }

        /// <summary>The dungeon's difficulties the role's level opens.</summary>
        List<int> OpenDifficulties(int groupId)
        {
            var open = new List<int>();
            foreach (Dictionary<string, string> row in Tables.Rows("worldcopy"))
            {
                if (Tables.Int(row, "belong_group_id") == groupId && Tables.Int(row, "level_enter_need") <= Role.Info.level)
                {
                    open.Add(Tables.Int(row, "id"));
                }
            }
            return open;
        }

        void OnOpenedInstanceGroups(CGetOpenedInstanceGroupListMsg426 msg)
        {
            if (Role == null)
            {
                return;
            }
            var ret = new SOpenedInstanceGroupListMsg427();
            foreach (Dictionary<string, string> row in Tables.Rows("worldcopygroup"))
            {
                var group = new OpenedInstanceGroupListInstanceGroupState();
                group.instanceGroupId = Tables.Int(row, "id");
                group.isOpen = Tables.Int(row, "open_level") <= Role.Info.level;
                if (group.isOpen)
                {
                    group.canIntoInstanceId.AddRange(OpenDifficulties(group.instanceGroupId));
                }
                ret.instanceGroupStates.Add(group);
            }
            Send(427, ret);
        }

        void OnCheckInstanceGroup(CCheckInstanceGroupStateMsg681 msg)
        {
            var ret = new SInstanceCheckStateMsg682();
            ret.instanceGroupId = msg.instanceGroupId;
            ret.checkResult = Role != null && Tables.Row("worldcopygroup", msg.instanceGroupId) != null;
            if (ret.checkResult)
            {
                foreach (int id in OpenDifficulties(msg.instanceGroupId))
                {
                    var open = new InstanceBoxData();
                    open.instanceId = id;
                    ret.instanceId.Add(open);
                }
            }
            Send(682, ret);
        }

        /// <summary>A difficulty the role's level opens is entered at once (the role goes alone); any other is refused.</summary>
        void OnStartMatchInstance(CStartMatchInstanceMsg412 msg)
        {
            var ret = new SStartMatchConditionResultMsg413();
            ret.matchType = msg.matchType;
            ret.instanceId = msg.instanceId;
            Dictionary<string, string> row = Tables.Row("worldcopy", msg.instanceId);
            ret.succ = Role != null && Role.InstanceId == 0 && row != null && Tables.Int(row, "level_enter_need") <= Role.Info.level;
            Send(413, ret);
            if (ret.succ)
            {
                Role.InstanceId = msg.instanceId;
                JoinActivities(DungeonListFunction);
                Transfer(Tables.Int(row, "world_id"));
            }
        }

        void OnQuitInstance(CQuitInstanceMsg424 msg)
        {
            if (QuitFight())
            {
                return;
            }
            var ret = new SQuitInstanceResultMsg425();
            if (QuitArena() || QuitCrossBattle() || QuitUnionInstance())
            {
                ret.result = true;
                Send(425, ret);
                return;
            }
            ret.result = Role != null && Role.InstanceId != 0;
            Send(425, ret);
            if (ret.result)
            {
                Role.InstanceId = 0;
                Transfer(m_server.FirstMapId);
            }
        }
    }
}
