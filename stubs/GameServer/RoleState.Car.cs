// Stand-in of the game's servers: the car a role is on (GameSession.Car.cs).
namespace GameServer
{
    public partial class RoleState
    {
        /// <summary>The sprite of the car the role is on, 0 on foot; its seat there (0, the driver's).</summary>
        public int Car;
        public int CarSeat;
    }
}
