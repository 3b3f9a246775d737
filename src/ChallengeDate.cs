/// <summary>
/// Type of StaticConstVariable.Minefield.cs's challengeDay; nothing reads it.
/// </summary>
public class ChallengeDate
{
}
