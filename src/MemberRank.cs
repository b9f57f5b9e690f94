/// <summary>
/// DGuildMember.Rank: the boss sorts first; RaiseRankDelegate sends 1 (deputy), ReduceRankDelegate 2 (ordinary).
/// </summary>
public enum MemberRank
{
    GMT_BOSS = 0,
    GMT_DEPUTY = 1,
    GMT_ORDINARY = 2
}
