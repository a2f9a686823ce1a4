using System.Collections;

public static class EffectFactory
{
	/// <summary>
	/// This version ships no effect art, so there is nothing to load: it only waits a frame.
	/// </summary>
	public static IEnumerator CoroutinePrewarmEffects()
	{
		yield return null;
	}
}
