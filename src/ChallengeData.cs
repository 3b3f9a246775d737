/*
 * Date and month strings for finished challenges.
 */
using System.Collections.Generic;
public class ChallengeData
{
    public List<string> FinishedDate = new List<string>();
    public List<string> finsihedMonth = new List<string>();
}
