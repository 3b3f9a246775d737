/// <summary>
/// Type of StaticConstVariable.2.cs's challengeDay; nothing reads it.
/// </summary>
public class ChallengeDate
{
}
