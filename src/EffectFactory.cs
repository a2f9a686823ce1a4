using System.Collections;

public static class EffectFactory
{
	private static bool _isPrewarmed;

	public static bool IsPrewarmed
	{
		get { return _isPrewarmed; }
	}

	/// <summary>
	/// This version ships no effect art, so there is nothing to load: it marks the effects ready a frame later.
	/// </summary>
	public static IEnumerator CoroutinePrewarmEffects()
	{
		yield return null;
		_isPrewarmed = true;
	}
}
