using UnityEngine;

public static class Version {
	const string kFileName = "_version";
	static string _version = null;
	static string _build = null;
	static string _versionApp = null;

	public static string RawVersion {
		get {
			if (string.IsNullOrEmpty(_version)) {
				ReadVersion();
			}
			return _version;
		}
	}
	public static string AppVersion {
		get {
			if (string.IsNullOrEmpty(_versionApp)) {
				ReadVersion();
			}
			return _versionApp;
		}
	}
	public static string BuildNumber {
		get {
			if (string.IsNullOrEmpty(_build)) {
				ReadVersion();
			}
			return _build;
		}
	}

	public static void ReadVersion() {
		TextAsset versionAsset = Resources.Load<TextAsset>(kFileName);
		if (versionAsset == null) {
			DebugBehaviour.LogWarning("Unable to load version number from resources: " + kFileName);
			// On failure only _version is set, so AppVersion and BuildNumber stay null and retry
			// the load on each read.
			_version = "err";
			return;
		}
		// The text must be exactly "version#build"; any other shape leaves _version and _build
		// unset.
		string[] split = versionAsset.text.Split('#');
		if (split != null && split.Length == 2)
		{
			// replace any characters you want to get rid of
			_version = split[0].Trim();
			_build = split[1].Trim();
		} 

		// For example "1.2 # 34" gives "v1.2(34)"; without a valid split this gives "v()".
		_versionApp = string.Format("v{0}({1})", _version, _build);

		// unload it from memory, don't want to take up room that we use once
		Resources.UnloadAsset(versionAsset);
	}
}
