/*
 * An empty MonoSingleton subclass with no members of its own.
 */
using UnityEngine;

public class SignRewardManager : MonoSingleton<SignRewardManager>
{
}
