// Stand-in of the game's servers: cars (the car table). Each car stands where Cars puts it, open to everybody: a role
// entering its map sees it with its passengers (BCarEnterMsg448); a role gets on (CGetOnCarSpriteMsg449: the first free
// of its members' seats, the first the driver's) and off (CGetOffCarSpriteMsg453, where the role stands), each change to
// the role and the others in the map (BGetOnCarSpriteMsg450, BGetOffCarSpriteMsg454).
using System;
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        /// <summary>A car that stands in a map: its sprite, its car row and its place.</summary>
        public class StandingCar
        {
            public int MapId;
            public int SpriteId;
            public int ModelId;
            public float X;
            public float Y;
        }

        public const int CarSprite = 770001;

        /// <summary>Where the cars stand: the Cart (car 42000001) beside the union territory's middle, where the enlarged map's
        /// click walks the role, away from the territory's NPCs.</summary>
        public static readonly StandingCar[] Cars =
        {
            new StandingCar { MapId = UnionMapId, SpriteId = CarSprite, ModelId = 42000001, X = 102, Y = 100 },
        };

        /// <summary>The car of a sprite in the role's map, or null.</summary>
        StandingCar CarOfMap(int sprite)
        {
            return Array.Find(Cars, car => car.SpriteId == sprite && car.MapId == Role.MapId);
        }

        /// <summary>The roles on a car, by their seats.</summary>
        List<CarPassengerInfo> CarPassengers(StandingCar car)
        {
            List<RoleState> roles = m_server.Online().FindAll(r => r.Car == car.SpriteId && r.InMap && r.MapId == car.MapId);
            roles.Sort((a, b) => a.CarSeat.CompareTo(b.CarSeat));
            return roles.ConvertAll(r => new CarPassengerInfo { roleId = r.Info.roleId, seatId = r.CarSeat });
        }

        /// <summary>The cars of the role's map, as it enters it on foot.</summary>
        void ShowCars()
        {
            Role.Car = 0;
            foreach (StandingCar standing in Cars)
            {
                if (standing.MapId != Role.MapId)
                {
                    continue;
                }
                var car = new BCarEnterMsg448 { id = standing.SpriteId, modelId = standing.ModelId };
                car.curPos = new Vector2Msg { x = standing.X, y = standing.Y };
                // E_Active, a friend, Everybody's (E_Sprite_BelongOrUseType).
                car.currState = 3;
                car.battleRelation = 2;
                car.useType = 0;
                // Its hit points, as a monster's.
                car.props.Add(RoleState.Prop(RoleState.PropMaxHp, MonsterMaxHp));
                car.props.Add(RoleState.Prop(RoleState.PropHp, MonsterMaxHp));
                car.passInfo.AddRange(CarPassengers(standing));
                Send(448, car);
            }
        }

        /// <summary>The role takes the car's first free seat, while it is in the car's map, on no car or mount's seat, and a seat is free.</summary>
        void OnGetOnCar(CGetOnCarSpriteMsg449 msg)
        {
            StandingCar car = Role == null ? null : CarOfMap(msg.spriteId);
            if (car == null || Role.Car != 0 || Role.RideDriver != 0)
            {
                return;
            }
            List<CarPassengerInfo> passengers = CarPassengers(car);
            int seat = 0;
            while (passengers.Exists(p => p.seatId == seat))
            {
                seat++;
            }
            if (seat >= Tables.Int(Tables.Row("car", car.ModelId), "members"))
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
            on.passInfo.AddRange(CarPassengers(car));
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
