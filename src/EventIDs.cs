/// <summary>
/// Groups the string ids that DoGameActionsOnEventObsoleted compares with its eventID, by source:
/// MonoBehaviour messages with PlayerOnly trigger variants, mouse input and game events. Each value
/// equals its field name. The fields are static but not readonly, so code that reassigns one
/// changes what that id matches.
/// </summary>
public class EventIDs 
{
	public class MonoBehaviour
	{
		public static string OnAwake						= "OnAwake";
		public static string OnStart						= "OnStart";
		public static string OnEnable						= "OnEnable";
		public static string OnDisable						= "OnDisable";
		public static string OnUpdate						= "OnUpdate";
		public static string OnTriggerEnter					= "OnTriggerEnter";
		public static string OnTriggerStay					= "OnTriggerStay";
		public static string OnTriggerExit					= "OnTriggerExit";
		public static string OnTriggerEnterPlayerOnly		= "OnTriggerEnterPlayerOnly";
		public static string OnTriggerStayPlayerOnly		= "OnTriggerStayPlayerOnly";
		public static string OnTriggerExitPlayerOnly		= "OnTriggerExitPlayerOnly";
		public static string OnBecameVisible				= "OnBecameVisible";	
		public static string OnBecameInvisible				= "OnBecameInvisible";

	}

	public class Input
	{
		public static string OnLMBDown						= "OnLMBDown";
	}

	public class Game
	{
		public static string OnPlayerScoreChanged			= "OnPlayerScoreChanged";
	}
}
