// Stand-in for Photon3Unity3D's ExitGames.Client.Photon types the scripts use: the property
// Hashtable (a missing key reads as null), DebugLevel and ConnectionProtocol.
using System.Collections.Generic;

namespace ExitGames.Client.Photon
{
	public class Hashtable : Dictionary<object, object>
	{
		public new object this[object key]
		{
			get
			{
				object value;
				TryGetValue(key, out value);
				return value;
			}
			set
			{
				base[key] = value;
			}
		}

		internal Hashtable StringKeysOnly()
		{
			Hashtable copy = new Hashtable();
			foreach (KeyValuePair<object, object> entry in this)
			{
				if (entry.Key is string)
				{
					copy[entry.Key] = entry.Value;
				}
			}
			return copy;
		}

		internal void MergeWithoutNulls(Hashtable changes)
		{
			foreach (KeyValuePair<object, object> entry in changes)
			{
				if (entry.Value == null)
				{
					Remove(entry.Key);
				}
				else
				{
					base[entry.Key] = entry.Value;
				}
			}
		}

		internal bool Matches(Hashtable expected)
		{
			foreach (KeyValuePair<object, object> entry in expected)
			{
				if (!Equals(this[entry.Key], entry.Value))
				{
					return false;
				}
			}
			return true;
		}
	}

	/// <summary>
	/// Only ERROR and WARNING exist in this stub; Photon's DebugLevel also has OFF, INFO and ALL.
	/// </summary>
	public enum DebugLevel : byte
	{
		ERROR = 1,
		WARNING = 2
	}

	public enum ConnectionProtocol : byte
	{
		Udp = 0
	}
}
