using System;

/// <summary>
/// How an effect ends: never, after Seconds, or at once.
/// </summary>
[Serializable]
public struct EffectDestructionType
{
	public enum DestroyType
	{
		None,
		Duration,
		Immediate
	}

	public DestroyType DestroyMode;
	public float Seconds;
}
