// Stand-in for the Kii Cloud SDK (KiiCorp.Cloud.Storage): there is no server here, so every request
// fails as with no network (the callback gets a NetworkException, synchronous calls throw it);
// objects, queries and users keep their local values.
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
		public static KiiBucket Bucket(string bucketName)
		{
			return new KiiBucket(bucketName);
		}

		public static KiiServerCodeEntry ServerCodeEntry(string entryName)
		{
			return new KiiServerCodeEntry(entryName);
		}
	}

	public class KiiUser
	{
		public sealed class Builder
		{
			private readonly string _userName;

			internal Builder(string userName)
			{
				_userName = userName;
			}

			public KiiUser Build()
			{
				return new KiiUser(_userName);
			}
		}

		private readonly string _userName;

		private KiiUser(string userName)
		{
			_userName = userName;
		}

		public static Builder BuilderWithName(string userName)
		{
			return new Builder(userName);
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
		private readonly string _name;

		internal KiiBucket(string name)
		{
			_name = name;
		}

		public KiiObject NewKiiObject()
		{
			return new KiiObject(this);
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

		private readonly KiiBucket _bucket;

		internal KiiObject(KiiBucket bucket)
		{
			_bucket = bucket;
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
		private readonly string _text;

		private KiiClause(string text)
		{
			_text = text;
		}

		public static KiiClause Equals(string key, object value)
		{
			return new KiiClause(key + " = " + value);
		}

		public static KiiClause GreaterThan(string key, object value)
		{
			return new KiiClause(key + " > " + value);
		}

		public static KiiClause LessThanOrEqual(string key, object value)
		{
			return new KiiClause(key + " <= " + value);
		}

		public static KiiClause And(params KiiClause[] clauses)
		{
			return new KiiClause("(" + string.Join(" AND ", Array.ConvertAll(clauses, c => c._text)) + ")");
		}

		public override string ToString()
		{
			return _text;
		}
	}

	public class KiiQuery
	{
		private readonly KiiClause _clause;

		public int Limit { get; set; }

		private string _sortKey;

		public KiiQuery(KiiClause clause)
		{
			_clause = clause;
		}

		public void SortByAsc(string key)
		{
			_sortKey = key;
		}
	}

	public class KiiQueryResult<T> : List<T>
	{
	}

	public class KiiServerCodeEntryArgument
	{
		private readonly JsonObject _args;

		private KiiServerCodeEntryArgument(JsonObject args)
		{
			_args = args;
		}

		public static KiiServerCodeEntryArgument NewArgument(JsonObject args)
		{
			return new KiiServerCodeEntryArgument(args);
		}
	}

	public class KiiServerCodeExecResult
	{
		public JsonObject ReturnedValue { get; private set; }
	}

	public class KiiServerCodeEntry
	{
		private readonly string _entryName;

		internal KiiServerCodeEntry(string entryName)
		{
			_entryName = entryName;
		}

		public void Execute(KiiServerCodeEntryArgument argument, KiiServerCodeEntryCallback callback)
		{
			callback?.Invoke(this, argument, null, NetworkException.NoServer("KiiServerCodeEntry.Execute"));
		}
	}
}
