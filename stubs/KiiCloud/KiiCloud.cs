// Stand-in for the Kii Cloud SDK (KiiCorp.Cloud.Storage): there is no server here, so every request
// fails as with no network (the callback gets a NetworkException, synchronous calls throw it);
// objects keep their local values.
using System;
using System.Collections.Generic;
using System.Globalization;
using JsonOrg;

namespace KiiCorp.Cloud.Storage
{
	public class CloudException : Exception
	{
		public CloudException(string message) : base(message)
		{
		}
	}

	public class NetworkException : CloudException
	{
		public NetworkException(string message) : base(message)
		{
		}

		internal static NetworkException NoServer(string request)
		{
			return new NetworkException(request + " failed: unable to connect to the Kii Cloud server (no network)");
		}
	}

	public delegate void KiiUserCallback(KiiUser user, Exception exception);

	public delegate void KiiQueryCallback<T>(KiiQueryResult<T> result, Exception exception);

	public delegate void KiiCountQueryCallback(KiiBucket bucket, KiiQuery query, int count, Exception exception);

	public delegate void KiiServerCodeEntryCallback(KiiServerCodeEntry entry, KiiServerCodeEntryArgument argument, KiiServerCodeExecResult execResult, Exception exception);

	public static class Kii
	{
		/// <summary>
		/// The bucket name is ignored and every call makes a new empty bucket, whereas the SDK's
		/// bucket keeps this name and its requests address it.
		/// </summary>
		public static KiiBucket Bucket(string bucketName)
		{
			return new KiiBucket();
		}

		public static KiiServerCodeEntry ServerCodeEntry(string entryName)
		{
			return new KiiServerCodeEntry();
		}
	}

	public class KiiUser
	{
		public sealed class Builder
		{
			public KiiUser Build()
			{
				return new KiiUser();
			}
		}

		/// <summary>
		/// The user name is dropped and Build gives an empty user, whereas the SDK's builder keeps
		/// the name as the new user's username.
		/// </summary>
		public static Builder BuilderWithName(string userName)
		{
			return new Builder();
		}

		public void Register(string password, KiiUserCallback callback)
		{
			callback?.Invoke(this, NetworkException.NoServer("KiiUser.Register"));
		}

		public static void LogIn(string userName, string password, KiiUserCallback callback)
		{
			callback?.Invoke(null, NetworkException.NoServer("KiiUser.LogIn"));
		}
	}

	public class KiiBucket
	{
		internal KiiBucket()
		{
		}

		public KiiObject NewKiiObject()
		{
			return new KiiObject();
		}

		public void Query(KiiQuery query, KiiQueryCallback<KiiObject> callback)
		{
			callback?.Invoke(null, NetworkException.NoServer("KiiBucket.Query"));
		}

		public void Count(KiiQuery query, KiiCountQueryCallback callback)
		{
			callback?.Invoke(this, query, 0, NetworkException.NoServer("KiiBucket.Count"));
		}
	}

	public class KiiObject
	{
		private readonly JsonObject _values = new JsonObject();

		internal KiiObject()
		{
		}

		public object this[string key]
		{
			get { return _values.Get(key); }
			set { _values.Put(key, value); }
		}

		public double GetDouble(string key)
		{
			return Convert.ToDouble(_values.Get(key), CultureInfo.InvariantCulture);
		}

		public long GetLong(string key)
		{
			return Convert.ToInt64(_values.Get(key), CultureInfo.InvariantCulture);
		}

		public void Save()
		{
			throw NetworkException.NoServer("KiiObject.Save");
		}
	}

	public class KiiClause
	{
		/// <summary>
		/// These clauses ignore their keys and values, unlike the SDK's, which build the query's
		/// conditions from them.
		/// </summary>
		public static KiiClause Equals(string key, object value)
		{
			return new KiiClause();
		}

		public static KiiClause GreaterThan(string key, object value)
		{
			return new KiiClause();
		}

		public static KiiClause LessThanOrEqual(string key, object value)
		{
			return new KiiClause();
		}

		public static KiiClause And(params KiiClause[] clauses)
		{
			return new KiiClause();
		}
	}

	public class KiiQuery
	{
		public int Limit { get; set; }

		public KiiQuery(KiiClause clause)
		{
		}

		public void SortByAsc(string key)
		{
		}
	}

	public class KiiQueryResult<T> : List<T>
	{
	}

	public class KiiServerCodeEntryArgument
	{
		public static KiiServerCodeEntryArgument NewArgument(JsonObject args)
		{
			return new KiiServerCodeEntryArgument();
		}
	}

	public class KiiServerCodeExecResult
	{
		public JsonObject ReturnedValue { get; private set; }
	}

	public class KiiServerCodeEntry
	{
		internal KiiServerCodeEntry()
		{
		}

		public void Execute(KiiServerCodeEntryArgument argument, KiiServerCodeEntryCallback callback)
		{
			callback?.Invoke(this, argument, null, NetworkException.NoServer("KiiServerCodeEntry.Execute"));
		}
	}
}
