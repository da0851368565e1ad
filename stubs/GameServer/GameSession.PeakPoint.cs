// Stand-in of the game's servers: the peak level's points (the role's attribute page opens their window). Each peak level
// the role reached gives what its playerpeaklevel row lists for the role's career (peakattribute, the column the client's
// PlayerPeakLevelData.GetPropAddByCareer reads for the career: "property:points,…"): points for the peak properties it
// names, which the role places among them. A point placed in a property gives what property_sec lists for it and the
// career ("property:value,…", the client's PropertySecondData), which the role's fight properties add. The role's points
// (1503 -> 1504: the points placed in each property, the points left, what they give); the points placed (1505 -> 1506:
// refused where they are more than the points left or name a property no peak level gave); a reset (1507 -> 1504, 1508)
// takes every point back, the first one free, a later one for gameconfig's peatpoint_reset_consume (points a unit, the
// item, its count a unit: what the client asks the role for).
using System.Collections.Generic;
using message;

namespace GameServer
{
    public partial class GameSession
    {
        void OnRequestPeakPoint(CRequestPeakPointInfoMsg1503 msg)
        {
            SendPeakPoints();
        }

        /// <summary>The role's points as the client reads them from 1504, its peakPoint a 1506 of the same (CPeakLevelAddProperty.SetUp).</summary>
        void SendPeakPoints()
        {
            var info = new SSendPeakProintInfoMsg1504 { isReseted = Role.PeakPointsReset ? 1 : 0, residuePoint = Role.PeakPointsLeft(), peakPoint = PeakPoints(true) };
            info.secPropInfo.AddRange(PeakPointsGive());
            Send(1504, info);
        }

        SAddPeakPointResultMsg1506 PeakPoints(bool result)
        {
            var ret = new SAddPeakPointResultMsg1506 { result = result, residuePoint = Role.PeakPointsLeft() };
            ret.peakPoint.AddRange(PeakPointsPlaced());
            ret.secPropInfo.AddRange(PeakPointsGive());
            return ret;
        }

        /// <summary>The points placed in each property that the role's peak levels give points for (none yet: 0).</summary>
        List<PropPairMsg> PeakPointsPlaced()
        {
            var placed = new List<PropPairMsg>();
            foreach (int prop in Role.PeakPointsGiven().Keys)
            {
                int points;
                Role.PeakPoints.TryGetValue(prop, out points);
                placed.Add(RoleState.Prop(prop, points));
            }
            return placed;
        }

        /// <summary>What the points placed give, by property.</summary>
        List<PropPainFloatMsg> PeakPointsGive()
        {
            var give = new List<PropPainFloatMsg>();
            foreach (KeyValuePair<int, int> prop in Role.PeakPointProps())
            {
                give.Add(new PropPainFloatMsg { key = prop.Key, value = prop.Value });
            }
            return give;
        }

        void OnAddPeakPoint(CAddPeakPointMsg1505 msg)
        {
            Dictionary<int, int> given = Role.PeakPointsGiven();
            int points = 0;
            bool known = true;
            foreach (PropPairMsg prop in msg.peakPoint)
            {
                points += prop.propVal;
                known &= given.ContainsKey(prop.propId) && prop.propVal > 0;
            }
            bool result = known && points > 0 && points <= Role.PeakPointsLeft();
            if (result)
            {
                foreach (PropPairMsg prop in msg.peakPoint)
                {
                    int placed;
                    Role.PeakPoints.TryGetValue(prop.propId, out placed);
                    Role.PeakPoints[prop.propId] = placed + prop.propVal;
                }
            }
            // The role's fight properties first (33), which the window shows as the result comes.
            FollowPower();
            Send(1506, PeakPoints(result));
        }

        void OnResetPeakPoint(CResetPeakPointMsg1507 msg)
        {
            int placed = 0;
            foreach (int points in Role.PeakPoints.Values)
            {
                placed += points;
            }
            if (placed > 0)
            {
                // After the free one: the item's count a unit, for each unit of points placed (a part unit counts whole).
                int[] cost = System.Array.ConvertAll(Tables.Rows("gameconfig")[0]["peatpoint_reset_consume"].Split(',', ':'), int.Parse);
                int unit = System.Math.Max(cost[0], 1);
                if (!Role.PeakPointsReset || TakeItems(new List<int[]> { new[] { cost[1], cost[2] * ((placed + unit - 1) / unit) } }))
                {
                    Role.PeakPoints.Clear();
                    Role.PeakPointsReset = true;
                    FollowPower();
                    SendPeakPoints();
                }
            }
            Send(1508, new SResetPeakPointResultMsg1508());
        }
    }
}
