// Stand-in of the game's servers: the seats of a mount that carries more than its rider (mountbase's carry_amount). A
// role near a rider in its map takes the next free seat (CRideOrNoMountMsg528 naming the rider; seat 1 is the rider's),
// its own get-off leaves it, the rider asks a passenger to leave (CPleaseLeaveMount2265), and a rider's get-off empties
// the seats: each change goes to the role and the others in its map (BUpdateMountStateMsg530).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        List<RoleState> Passengers(int riderId)
        {
            return m_server.Online().FindAll(r => r.RideDriver == riderId);
        }

        /// <summary>The role takes a free seat of the rider's mount, or leaves the seat it holds; else nothing.</summary>
        void TakeSeat(int riderId)
        {
            if (Role.RideDriver != 0)
            {
                LeaveSeat(Role);
                return;
            }
            RoleState rider = m_server.FindRole(riderId);
            if (rider == null || rider == Role || !rider.Riding || rider.RideDriver != 0 || rider.MapId != Role.MapId || Role.Riding)
            {
                return;
            }
            int mount = rider.Session.CurrentMount();
            List<RoleState> passengers = Passengers(riderId);
            int seat = 2;
            while (passengers.Exists(r => r.RideSeat == seat))
            {
                seat++;
            }
            if (seat > Tables.Int(Tables.Row("mountbase", mount), "carry_amount"))
            {
                return;
            }
            Role.RideDriver = riderId;
            Role.RideSeat = seat;
            var state = new BUpdateMountStateMsg530 { spriteId = Role.Info.roleId };
            state.mountState = new MountStateInfo { dirverId = riderId, mountId = mount, postionIndex = seat };
            Send(530, state);
            SendToOthers(530, state);
        }

        /// <summary>The passenger is off its seat, for itself and the others in its map.</summary>
        static void LeaveSeat(RoleState passenger)
        {
            passenger.RideDriver = 0;
            passenger.RideSeat = 0;
            var state = new BUpdateMountStateMsg530 { spriteId = passenger.Info.roleId };
            state.mountState = new MountStateInfo { dirverId = passenger.Info.roleId };
            if (passenger.Session != null)
            {
                passenger.Session.Send(530, state);
                passenger.Session.SendToOthers(530, state);
            }
        }

        /// <summary>The rider asks a passenger of its mount to leave; a role not on its seats stays as it is.</summary>
        void OnPleaseLeaveMount(CPleaseLeaveMount2265 msg)
        {
            RoleState passenger = m_server.FindRole(msg.roleId);
            if (passenger != null && passenger.RideDriver == Role.Info.roleId)
            {
                LeaveSeat(passenger);
            }
        }
    }
}
