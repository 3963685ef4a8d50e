public static class Globels {
	public const bool STEAM_VERSION = true;
	
	public const bool DEBUG = false;
	
#if UNITY_WEBPLAYER || UNITY_FLASH || UNITY_NETFX_CORE
	public const bool WINDOWS = false;
	public const bool LINUX = false;
	public const bool MOBILE = false;
#elif UNITY_STANDALONE_WIN
	public const bool WINDOWS = true;
	public const bool LINUX = false;
	public const bool MOBILE = false;
#elif UNITY_STANDALONE_OSX || UNITY_STANDALONE_LINUX
	public const bool WINDOWS = false;
	public const bool LINUX = true;
	public const bool MOBILE = false;
#else
	public const bool WINDOWS = false;
	public const bool LINUX = false;
	public const bool MOBILE = true;
#endif
	
	// set this to false if you want the outtakes included in windows demo
	// after steam deployment then demo is no longer in use and can be deleted
	public const bool OUTTAKES = false;
	
} // Globels
