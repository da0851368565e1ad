/*
 * None to AcctionLose take 0 to 3 implicitly, then 4 to 6 are set explicitly, leaving no gaps.
 */
namespace RENLABEX.Game
{
    public enum AuctionState
    {
        None, 
        NotBid, //没在竞拍
        BidAtAcction, // 已竞拍
        AcctionLose, // 竞拍失败
        OnAuction = 4,
        OnCleanUp = 5,
        Complete = 6,
    }
}
