/*
 * Holds push notification settings: an int-keyed map plus an enabled flag.
 */
using System.Collections.Generic;

namespace ClubManagerPRO.Models
{
	public class UserSettings
	{
		/// <summary>
		/// Nullable, so readers must check it before use.
		/// </summary>
		public Dictionary<int, string>? NotifichePush { get; set; }
		public bool NotifichePushAbilitate { get; set; }
	}
}
