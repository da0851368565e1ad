// Stand-in of the game's servers: cars (the car table). Each car stands in map 1002 beside the iron gate, open to
// everybody: a role entering the map sees it with its passengers (BCarEnterMsg448); a role gets on (CGetOnCarSpriteMsg449:
// the first free of its members' seats, the first the driver's) and off (CGetOffCarSpriteMsg453, where the role stands),
// each change to the role and the others in the map (BGetOnCarSpriteMsg450, BGetOffCarSpriteMsg454).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        public const int CarMap = 1002;
        /// <summary>The first car's sprite; the car table's next rows stand beside it.</summary>
        public const int CarSprite = 770001;
        const float CarX = 142.5f;
        const float CarY = 62;

        /// <summary>The car table's row of a car's sprite, or null.</summary>
        static Dictionary<string, string> CarRow(int sprite)
        {
            List<Dictionary<string, string>> rows = Tables.Rows("car");
            int i = sprite - CarSprite;
            return i >= 0 && i < rows.Count ? rows[i] : null;
        }

        /// <summary>The roles on a car, by their seats.</summary>
        List<CarPassengerInfo> CarPassengers(int sprite)
        {
            List<RoleState> roles = m_server.Online().FindAll(r => r.Car == sprite && r.InMap && r.MapId == CarMap);
            roles.Sort((a, b) => a.CarSeat.CompareTo(b.CarSeat));
            return roles.ConvertAll(r => new CarPassengerInfo { roleId = r.Info.roleId, seatId = r.CarSeat });
        }

        /// <summary>The cars of the role's map, as it enters it on foot.</summary>
        void ShowCars()
        {
            Role.Car = 0;
            if (Role.MapId != CarMap)
            {
                return;
            }
            List<Dictionary<string, string>> rows = Tables.Rows("car");
            for (int i = 0; i < rows.Count; i++)
            {
                var car = new BCarEnterMsg448 { id = CarSprite + i, modelId = Tables.Int(rows[i], "id") };
                car.curPos = new Vector2Msg { x = CarX + 4 * i, y = CarY };
                // E_Active, a friend, Everybody's (E_Sprite_BelongOrUseType).
                car.currState = 3;
                car.battleRelation = 2;
                car.useType = 0;
                // Its hit points, as a monster's.
                car.props.Add(RoleState.Prop(RoleState.PropMaxHp, MonsterMaxHp));
                car.props.Add(RoleState.Prop(RoleState.PropHp, MonsterMaxHp));
                car.passInfo.AddRange(CarPassengers(car.id));
                Send(448, car);
            }
        }

        /// <summary>The role takes the car's first free seat, while it is in the car's map, on no car or mount's seat, and a seat is free.</summary>
        void OnGetOnCar(CGetOnCarSpriteMsg449 msg)
        {
            Dictionary<string, string> row = CarRow(msg.spriteId);
            if (Role == null || row == null || Role.MapId != CarMap || Role.Car != 0 || Role.RideDriver != 0)
            {
                return;
            }
            List<CarPassengerInfo> passengers = CarPassengers(msg.spriteId);
            int seat = 0;
            while (passengers.Exists(p => p.seatId == seat))
            {
                seat++;
            }
            if (seat >= Tables.Int(row, "members"))
            {
                return;
            }
            if (Role.Riding)
            {
                // Off its mount first (a walk's ride, CLogicMount), as its own get-off: its passengers leave too.
                Role.Riding = false;
                Passengers(Role.Info.roleId).ForEach(LeaveSeat);
                SendMountState();
            }
            Role.Car = msg.spriteId;
            Role.CarSeat = seat;
            var on = new BGetOnCarSpriteMsg450 { spriteId = msg.spriteId };
            on.passInfo.AddRange(CarPassengers(msg.spriteId));
            Send(450, on);
            SendToOthers(450, on);
        }

        /// <summary>The role leaves its car, where it stands.</summary>
        void OnGetOffCar(CGetOffCarSpriteMsg453 msg)
        {
            if (Role == null || Role.Car == 0)
            {
                return;
            }
            Role.Car = 0;
            var off = new BGetOffCarSpriteMsg454();
            off.position.Add(new GetOffCarSpritePosition { roleId = Role.Info.roleId, position = new Vector2Msg { x = Role.X, y = Role.Y } });
            Send(454, off);
            SendToOthers(454, off);
        }
    }
}
