// Stand-in of the game's servers: the prize wheel (the welfare window's daily gift tab opens it). The wheel is gad_dial's
// first row: its places are reward_num's properties, a place a value ("property:value;value,…", clockwise). A role has
// the row's gad_dial_reward_num spins a day, and a daily gift pack bought (a paid order of a recharge_id's recharge row)
// gives it that entry's spins more. A spin (2577) takes one, the day's first, and lands on a place at random, whose
// property's value the role keeps (what it won adds to its fight properties). The wheel (2578) is sent on entering, with
// a spin (its place) and with spins bought; a spin with none left is refused: the wheel is sent as it is.
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        static Dictionary<string, string> PropWheel()
        {
            return Tables.Rows("gad_dial")[0];
        }

        /// <summary>The wheel's places: reward_num's properties, a place a value.</summary>
        static List<PropertyKeyValue> PropWheelPlaces()
        {
            var places = new List<PropertyKeyValue>();
            foreach (string prop in PropWheel()["reward_num"].Split(','))
            {
                string[] values = prop.Split(':');
                foreach (string value in values[1].Split(';'))
                {
                    places.Add(new PropertyKeyValue { propId = int.Parse(values[0]), propValue = int.Parse(value) });
                }
            }
            return places;
        }

        /// <summary>The day's spins not made yet, and the bought ones.</summary>
        int PropWheelSpins()
        {
            int spun = Role.PropWheelDay == Today() ? Role.PropWheelSpunToday : 0;
            return System.Math.Max(0, Tables.Int(PropWheel(), "gad_dial_reward_num") - spun) + Role.PropWheelBoughtSpins;
        }

        void EnteredPropWheel()
        {
            SendPropWheel(null);
        }

        void SendPropWheel(PropertyKeyValue won)
        {
            var ret = new SResponseDial2578 { nWheelId = Tables.Int(PropWheel(), "id"), nRollNum = PropWheelSpins(), isRun = won != null, propertyKeyValue = won };
            ret.ltWheelProps.AddRange(PropWheelPlaces());
            foreach (KeyValuePair<int, int> prop in Role.PropWheelProps)
            {
                ret.ltGotProps.Add(new PropertyKeyValue { propId = prop.Key, propValue = prop.Value });
            }
            Send(2578, ret);
        }

        void OnRunDial(CRunDial2577 msg)
        {
            if (PropWheelSpins() <= 0)
            {
                SendPropWheel(null);
                return;
            }
            if (Role.PropWheelDay != Today())
            {
                Role.PropWheelDay = Today();
                Role.PropWheelSpunToday = 0;
            }
            if (Role.PropWheelSpunToday < Tables.Int(PropWheel(), "gad_dial_reward_num"))
            {
                Role.PropWheelSpunToday++;
            }
            else
            {
                Role.PropWheelBoughtSpins--;
            }
            List<PropertyKeyValue> places = PropWheelPlaces();
            PropertyKeyValue won = places[System.Random.Shared.Next(places.Count)];
            int value;
            Role.PropWheelProps.TryGetValue(won.propId, out value);
            Role.PropWheelProps[won.propId] = value + (int)won.propValue;
            SendPropWheel(won);
        }

        /// <summary>A paid order of a daily gift pack that the wheel's recharge_id lists gives its spins.</summary>
        void PropWheelPaid(int rechargeId)
        {
            foreach (int[] pack in Tables.Costs(PropWheel()["recharge_id"]))
            {
                if (pack[0] == rechargeId)
                {
                    Role.PropWheelBoughtSpins += pack[1];
                    SendPropWheel(null);
                }
            }
        }
    }
}
