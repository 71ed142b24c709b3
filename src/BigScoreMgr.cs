/// <summary>
/// The coin counts: a ScoreMgr drawn in the big digits.
/// </summary>
public class BigScoreMgr : ScoreMgr
{
}
